/*
 * A settings page that can bind its data, load, and save.
 */
namespace Dorverix.CafeMessenger.SettingForm.Environment
{
	internal interface IEnvPage
	{
		void DataBind();

		void Load();

		void Save();
	}
}
