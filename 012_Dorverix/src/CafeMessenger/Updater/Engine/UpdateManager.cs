namespace Dorverix.CafeMessenger.Updater.Engine
{
    /// <summary>
    /// 업데이트 화면이 쓰는 이름의 업데이트 관리자. 일은 엔진(Dorverix.MiriTia.Updater.Engine.UpdateManager)이 한다.
    /// </summary>
    internal class UpdateManager : Dorverix.MiriTia.Updater.Engine.UpdateManager
    {
        public UpdateManager(UpdateInfo updInfo) : base(updInfo)
        {
        }
    }
}
