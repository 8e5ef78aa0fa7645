/*
 * Screen modes set through UIControl.UIState, such as FileIsOpen after opening.
 */
namespace FontFactory
{
    public enum UIState
    {
        NoFileOpen = 1,
        FileIsOpen = 2,
        EditingFont = 3,
        EditingCharacter = 4,
        EditingStrokes = 5
    }
}
