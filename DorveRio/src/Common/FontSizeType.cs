/*
 * Four font roles, LittleLabel to BigCaption, numbered implicitly 0 to 3.
 */
namespace DorveRio.Common
{
    public enum FontSizeType
    {
        LittleLabel,
        Label,
        Caption,
        BigCaption
    }
}
