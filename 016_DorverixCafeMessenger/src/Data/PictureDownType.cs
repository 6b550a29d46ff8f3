/*
 * How a picture is fetched, numbered from 1: file stream, URL link, or URL parameter.
 */
namespace Dorverix.CafeMessenger.Data
{
	internal enum PictureDownType : byte
	{
		FileStream = 1,
		UrlLink,
		UrlParameter
	}
}
