/*
 * Static, process-wide widths; OneThreeWidth is written on page resize and read by message cells.
 */
namespace DorveRio.Ui.Pages
{
    public static class ContentDimension
    {
        public static double OneThreeWidth { get; set; }

        public static double HalfWidth { get; set; }
        public static double OneFourWidth { get; set; }
        public static double ThreeFourWidth { get; set; }
    }
}
