/*
 * Internal enum that tells work time from pause time, with values 0 and 1.
 */
namespace DorveRio.Ui.Pages.Tile
{
    enum TimeType
    {
        WorkTime,
        PauseTime
    };
}
