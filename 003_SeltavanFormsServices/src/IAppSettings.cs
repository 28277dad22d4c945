/*
 * Contract for the persisted lyrics font size and background image bytes.
 */
namespace Seltavan.Forms.Services
{
    public interface IAppSettings
    {
        double LyricsFontSize { get; set; }
        byte[] PlayerBackgroundImage {get;set;}
    }
}
