/*
 * Checks that a font saved as .fnx through ugfontc opens again unchanged. It checks that a missing
 * compiler or one that exits with an error gives exactly one message and leaves both the open font
 * and the disk as they were. It also checks that a character of 512 strokes and a read-only target
 * file are each refused with one message. Every test works the main window through its menu items.
 * App.Answer gives a path to the file dialog that the action opens and returns the messages shown,
 * which the tests count and match by their opening words.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using FontFactory;
using Xunit;

/// <summary>
/// Opening and saving .fnx through the font compiler, the stand-in stubs/ugfonts/ugfontc.exe
/// that the test command puts under UGII_ROOT_DIR.
/// </summary>
public class FnxTests
{
    [Fact]
    public void SaveAsFnxThenOpenItGivesTheSameFont()
    {
        var ff = App.OpenTestFont();
        // Split with a count of 2 keeps everything after the first newline, so only the header's
        // first line may differ between the saved font and the one read back.
        string before = NXFont.GetFntString(ff.theFont).Split(new[] { '\n' }, 2)[1];
        string path = Path.Combine(App.NewFolder(), "Saved.fnx");
        Assert.Empty(App.Answer(path, () => ff.fileSaveAsItem.PerformClick()));

        // A fresh window makes sure the font read back is built from the .fnx and is not the
        // object still held by ff.
        App.Start();
        Assert.Empty(App.Answer(path, () => App.Window.fileOpenItem.PerformClick()));
        NXFont opened = App.Window.theFont;
        Assert.Equal(FontFactory.FontFactory.FontFileType.FNX, App.Window.theFontFileType);
        // The empty fifth character comes back with one move to the origin, and clearing it below
        // lets the rest match the text taken before saving.
        Assert.Equal("M0,0", App.Points(opened.Characters[4].Strokes));
        opened.Characters[4].Strokes = new Stroke[0];
        Assert.Equal(before, NXFont.GetFntString(opened).Split(new[] { '\n' }, 2)[1]);
    }

    [Fact]
    public void AMissingOrFailingCompilerIsReportedAndChangesNothing()
    {
        var ff = App.OpenTestFont();
        NXFont open = ff.theFont;
        string path = Path.Combine(App.NewFolder(), "Saved.fnx");
        App.Answer(path, () => ff.fileSaveAsItem.PerformClick());

        // The old UGII_ROOT_DIR is restored in the finally block, because the other tests find the
        // compiler through it.
        string root = Environment.GetEnvironmentVariable("UGII_ROOT_DIR");
        // The trailing slash is needed because the compiler path below is built by plain
        // concatenation onto this folder.
        string elsewhere = App.NewFolder() + "/";
        Environment.SetEnvironmentVariable("UGII_ROOT_DIR", elsewhere);
        try
        {
            // The new root has no ugfonts folder, so the .fnx cannot be converted and ff must keep
            // the very same font object.
            var messages = App.Answer(path, () => ff.fileOpenItem.PerformClick());
            Assert.Single(messages);
            Assert.StartsWith("Sorry. Conversion using ugfontc failed.\nThis is probably", messages[0]);
            Assert.Same(open, ff.theFont);

            // A compiler that runs and writes nothing
            string compiler = elsewhere + "ugfonts/ugfontc.exe";
            Directory.CreateDirectory(elsewhere + "ugfonts");
            // This script exits with 1 and writes nothing, and chmod makes it runnable, so the
            // second message ("ugfontc ran") is reached instead of the missing-compiler one.
            File.WriteAllText(compiler, "#!/bin/sh\nexit 1\n");
            Process.Start("chmod", "+x " + compiler).WaitForExit();
            string unwritten = Path.Combine(App.NewFolder(), "Unwritten.fnx");
            messages = App.Answer(unwritten, () => ff.fileSaveAsItem.PerformClick());
            Assert.Single(messages);
            Assert.StartsWith("Sorry. Conversion using ugfontc failed.\nugfontc ran", messages[0]);
            Assert.False(File.Exists(unwritten));
        }
        finally { Environment.SetEnvironmentVariable("UGII_ROOT_DIR", root); }
    }

    [Fact]
    public void ACharacterOf512StrokesIsRefusedAndNothingIsWritten()
    {
        var ff = App.OpenTestFont();
        // 512 plain Draw strokes on the second character are enough to trip the limit, and the
        // assertions show that no file is created at the path.
        ff.theFont.Characters[1].Strokes = Enumerable.Range(0, 512).Select(i => new Stroke { Type = Stroke.StrokeType.Draw }).ToArray();
        string path = Path.Combine(App.NewFolder(), "Large.fnx");
        var messages = App.Answer(path, () => ff.fileSaveAsItem.PerformClick());
        Assert.Single(messages);
        Assert.Contains("more than 512 strokes", messages[0]);
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void SavingOntoAReadOnlyFnxIsReportedAndLeavesIt()
    {
        var ff = App.OpenTestFont();
        string path = Path.Combine(App.NewFolder(), "ReadOnly.fnx");
        File.WriteAllText(path, "as it was");
        File.SetAttributes(path, FileAttributes.ReadOnly);
        // With theSavePath set, Save writes straight to that path without a file dialog, which is
        // why App.Messages is used here rather than App.Answer.
        ff.theSavePath = path;
        var messages = App.Messages(() => ff.fileSaveItem.PerformClick());
        Assert.Single(messages);
        Assert.StartsWith("Can not save file.\nThe file may be read-only.", messages[0]);
        // The read-only file keeps its text, so the failed save never overwrote it.
        Assert.Equal("as it was", File.ReadAllText(path));
    }
}
