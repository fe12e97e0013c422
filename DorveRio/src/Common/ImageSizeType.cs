/*
 * Image size options with explicit integer values 16, 24, 32 and 45.
 */
namespace DorveRio.Common
{
    public enum ImageSizeType
    {
        Small = 16,
        Normal = 24,
        Big = 32,
        Extreme = 45,
    }
}
