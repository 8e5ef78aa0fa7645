namespace FontFactory
{
    /// <summary>
    /// Holds the editor's UI state. Setting it enables or disables the main window's menus and
    /// buttons to match: with no font open nothing reads theFont, and while a dialog is changing
    /// the font the main window cannot open, save, close or edit it.
    /// </summary>
    class UIControl
    {
        private static UIState uiState = UIState.NoFileOpen;

        public static UIState UIState
        {
            get { return uiState; }
            set
            {
                uiState = value;
                FontFactory ff = MainProgram.myFontFactory;
                bool idle = (value == UIState.NoFileOpen || value == UIState.FileIsOpen);
                bool fileIsOpen = (value == UIState.FileIsOpen);
                // Editing Character and Editing Strokes work on the current character, so it
                // must not change under them.
                bool onCharacter = (value == UIState.EditingCharacter || value == UIState.EditingStrokes);

                ff.fileOpenItem.Enabled = idle;
                ff.fileImportItem.Enabled = idle;
                ff.fileSaveItem.Enabled = fileIsOpen;
                ff.fileSaveAsItem.Enabled = fileIsOpen;
                ff.fileCloseItem.Enabled = fileIsOpen;
                ff.editMenu.Enabled = fileIsOpen;
                ff.specialMenu.Enabled = fileIsOpen;
                ff.infoMenu.Enabled = (value != UIState.NoFileOpen);
                ff.PrevButton.Enabled = !onCharacter;
                ff.NextButton.Enabled = !onCharacter;
                ff.characterScroll.Enabled = !onCharacter;
            }
        }
    }
}
