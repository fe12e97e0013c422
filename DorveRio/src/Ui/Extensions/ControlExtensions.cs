namespace DorveRio.Ui.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// True when the text holds more than white space.
        /// </summary>
        public static bool IsTextFilled(string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }
    }
}
