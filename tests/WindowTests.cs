/*
 * Drives the program's windows, menus, dialogs and library wrappers through Module1 on a started
 * block and checks what they print. Output returns only the lines printed since its previous call,
 * so a test calls it once to drop earlier lines before the step it checks. One test runs the whole
 * executable under mono, writes commands to its standard input and matches the printed lines and
 * the exit code. The others call WndProc directly with message 786 and key ids, read menu states
 * through EnableMenuItem, build dialog templates in memory, read an ini file and call the
 * directory, time, string and message-box wrappers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Speech.Synthesis;
using Xunit;

/// <summary>
/// The program, its windows, menus and dialog, the wrappers and speech.
/// </summary>
public unsafe class WindowTests : ProgramTest
{
    [Fact]
    public void ProgramRunsFromInputToCloseAndExitsWithZero()
    {
        // Redirecting standard input and output requires UseShellExecute to be false.
        ProcessStartInfo start = new ProcessStartInfo("mono", "Autopilot.exe")
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using (Process program = Process.Start(start))
        {
            // Each line is one command; closing input afterwards ends the command stream so the
            // program can finish.
            program.StandardInput.Write("hotkey 6\nclick 40058\nhotkey 9\nclose\n");
            program.StandardInput.Close();
            // Reading all output before WaitForExit keeps a full output pipe from blocking the
            // child process.
            string output = program.StandardOutput.ReadToEnd();
            program.WaitForExit();
            Assert.Equal(0, program.ExitCode);
            // Contains searches the whole output text, so the order of these lines is not checked.
            foreach (string line in new[] { "simulator connected", "window \"Autopilot\" created", "menu item 32794 added", "control 40081: edit",
                "hot key 7 registered", "menu item 32784 greyed", "window \"Autopilot panel\" brought to the front",
                "control 40058 clicked, checked", "no hot key 9", "simulator disconnected", "quit, code 0" })
                Assert.Contains(line, output);
        }
    }

    [Fact]
    public void HotKeysPanTheMapAndBringWindowsToTheFront()
    {
        HWND__* hwnd = Module1.CreateMainWindow();
        Module1.mapmode = 0;
        Module1.useroffsx = Module1.useroffsy = 0f;
        // Six presses of keys 1 to 4 net the map offsets to (-30, 30).
        foreach (uint key in new uint[] { 1, 1, 2, 3, 4, 4 })
            Module1.WndProc(hwnd, 786u, key, 0);
        Assert.Equal((-30f, 30f), (Module1.useroffsx, Module1.useroffsy));
        // With mapmode 1, keys 2 and 3 leave the offsets unchanged.
        Module1.mapmode = 1;
        Module1.WndProc(hwnd, 786u, 2u, 0);
        Module1.WndProc(hwnd, 786u, 3u, 0);
        Assert.Equal((-30f, 30f), (Module1.useroffsx, Module1.useroffsy));
        Module1.hApWindow = Module1.CreateAutopilotDialog(hwnd);
        Output();
        // Key 7 prints nothing, while keys 5 and 6 each bring a window to the front.
        Module1.WndProc(hwnd, 786u, 7u, 0);
        Module1.WndProc(hwnd, 786u, 5u, 0);
        Module1.WndProc(hwnd, 786u, 6u, 0);
        Assert.Equal(new[] { "window \"FS98MAIN\" brought to the front", "window \"Autopilot panel\" brought to the front" }, Output());
    }

    /// <summary>
    /// EnableMenuItem returns the state from before the call, so the second call restores it and
    /// reading leaves the menu as it was.
    /// </summary>
    private static int MenuState(uint item)
    {
        int state = Module1.EnableMenuItem(Module1.hMenu, item, 0u);
        Module1.EnableMenuItem(Module1.hMenu, item, (uint)state);
        return state;
    }

    [Fact]
    public void MenuStatesFollowTheWindowAndFlightPlanFlags()
    {
        HWND__* hwnd = Module1.CreateMainWindow();
        Module1.HandleMenus(hwnd);
        // Without the dialog and flight-plan flags, three of these items report 3 and 32799
        // reports 0.
        Assert.Equal((3, 3, 0, 3), (MenuState(32794), MenuState(32777), MenuState(32799), MenuState(32800)));
        Module1.hApWindow = Module1.CreateAutopilotDialog(hwnd);
        Module1.fp_loaded = true;
        Module1.display_latlon = true;
        Module1.HandleMenus(hwnd);
        Assert.Equal((0, 0, 0, 3, 3), (MenuState(32794), MenuState(32777), MenuState(32780), MenuState(32787), MenuState(32784)));
        // CheckMenuItem also returns the previous state, so passing 8 and getting 8 shows
        // HandleMenus had already set 8 on item 32786.
        Assert.Equal(8u, Module1.CheckMenuItem(Module1.hMenu, 32786u, 8u));
        Module1.fp_running = true;
        Module1.recording = true;
        Module1.HandleMenus(hwnd);
        Assert.Equal((3, 3, 0, 0, 3), (MenuState(32777), MenuState(32781), MenuState(32784), MenuState(32800), MenuState(32799)));
        // The flags are static and shared by later tests, so they are cleared here.
        Module1.fp_running = Module1.fp_loaded = Module1.display_latlon = Module1.recording = false;
    }

    [Fact]
    public void ResetDialogButtonsUnchecksEveryCheckedButton()
    {
        Module1.hApWindow = Module1.CreateAutopilotDialog(null);
        // Message 245 is sent to three buttons, and 40067 is then confirmed checked.
        foreach (int id in new[] { 40058, 40067, 40097 })
            Module1.SendMessage(Module1.GetDlgItem(Module1.hApWindow, id), 245u, 0u, 0);
        Assert.Equal(1u, Module1.IsDlgButtonChecked(Module1.hApWindow, 40067));
        Module1.ResetDialogButtons();
        // The list also holds buttons never clicked, so every listed button must read unchecked.
        foreach (int id in new[] { 40058, 40059, 40061, 40064, 40065, 40067, 40068, 40069, 40070, 40071, 40072, 40097 })
            Assert.Equal(0u, Module1.IsDlgButtonChecked(Module1.hApWindow, id));
    }

    [Fact]
    public void DialogTemplateBecomesTheControlsItHolds()
    {
        // DWORD_ALIGN rounds up to a multiple of 4; NON_DWORD_ALIGN moves to the next address two
        // past a multiple of 4, so 0x1004 becomes 0x1006 and 0x1006 stays.
        Assert.Equal(0x1004L, (long)Module1.DWORD_ALIGN((ushort*)0x1002));
        Assert.Equal(0x1004L, (long)Module1.DWORD_ALIGN((ushort*)0x1004));
        Assert.Equal(0x1006L, (long)Module1.NON_DWORD_ALIGN((ushort*)0x1004));
        Assert.Equal(0x1006L, (long)Module1.NON_DWORD_ALIGN((ushort*)0x1006));
        ushort* template = stackalloc ushort[256];
        // DS_SETFONT (64): a point size and face name follow the title.
        ushort* p = Module1.InitDialog(template, S("Test"), 0x80C80040u, 3, S("Sans"), 8, 0, 0, 100, 50);
        // Each call appends one control item and returns the position after it; the header's count
        // 3 must match the three controls added.
        p = Module1.CreateDlgControl(p, 0x80, 7, S("On"), 0x50000003u, 0, 0, 20, 10);
        p = Module1.CreateDlgControl(p, 0x82, 8, S("Heading"), 0x50000000u, 0, 12, 40, 10);
        Module1.CreateDlgControl(p, 0x81, 9, S("270"), 0x50800000u, 0, 24, 40, 10);
        // The template lives in stack memory, so it is only read while this method runs.
        HWND__* dialog = Module1.CreateDialogIndirectParamA(null, template, null, null, 0);
        Assert.Equal(new[] { "dialog \"Test\" created with 3 controls", "  control 7: button \"On\"", "  control 8: static \"Heading\"", "  control 9: edit \"270\"" }, Output());
        Assert.True(Module1.GetDlgItem(dialog, 9) != null);
    }

    [Fact]
    public void DisplaysShowTheSelectedHeadingAndAltitudeInFeet()
    {
        Module1.hApWindow = Module1.CreateAutopilotDialog(null);
        Output();
        // Heading 271.6 is shown rounded as 272, and altitude as whole feet.
        D(Offset.Heading) = 271.6;
        D(Offset.AltitudeFeet) = 4500d;
        Module1.ResetToCurrentFlightState();
        Assert.Equal(new[] { "control 40080 text \"272\"", "control 40081 text \"4500\"" }, Output());
    }

    [Fact]
    public void ProfileStringsComeFromTheIniFile()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "[Other]\nSpeed=1\n[Autopilot]\n Speed = 120 \nName=Test\n");
        sbyte* buffer = S(new string(' ', 32));
        // Section and key match regardless of case, and spaces around the value are trimmed; the
        // result is the copied length, 3.
        Assert.Equal(3u, Module1.GetPrivateProfileString(S("autopilot"), S("speed"), S("0"), buffer, 32u, S(path)));
        Assert.Equal("120", Text(buffer));
        Module1.GetPrivateProfileString(S("Autopilot"), S("Missing"), S("none"), buffer, 32u, S(path));
        Assert.Equal("none", Text(buffer));
        // A size of 3 leaves room for two characters and the terminator, so "Test" becomes "Te"
        // and 2 is returned.
        Assert.Equal(2u, Module1.GetPrivateProfileString(S("Autopilot"), S("Name"), S(""), buffer, 3u, S(path)));
        Assert.Equal("Te", Text(buffer));
        File.Delete(path);
    }

    [Fact]
    public void WrappersReachTheLibraries()
    {
        string before = Directory.GetCurrentDirectory();
        // The trailing slash is trimmed because the directory read back has none.
        string temp = Path.GetFullPath(Path.GetTempPath()).TrimEnd('/');
        sbyte* buffer = S(new string(' ', 4096));
        Assert.NotEqual(0, Module1.SetCurrentDirectory(S(temp)));
        Assert.Equal((uint)temp.Length, Module1.GetCurrentDirectory(4096u, buffer));
        Assert.Equal(temp, Text(buffer));
        // A buffer too small for the path gives the size needed, counting the terminator.
        Assert.Equal((uint)temp.Length + 1u, Module1.GetCurrentDirectory(2u, buffer));
        Module1.SetCurrentDirectory(S(before));
        Assert.Equal(1, Module1.MessageBox(null, S("Text"), S("Caption"), 0u));
        Assert.Equal(new[] { "message box \"Caption\": Text" }, Output());
        long now = Module1.time(null);
        Assert.InRange(now - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2L, 2L);
        tm* local = Module1.localtime(&now);
        Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(now).LocalDateTime.Hour, local->tm_hour);
        // tm_year counts years since 1900.
        Assert.Equal(DateTime.Now.Year, local->tm_year + 1900);
        sbyte* runway = S("KSEA16L");
        // strstr returns a pointer into the searched text: "16L" starts 4 bytes into "KSEA16L".
        Assert.True(Module1.strstr(runway, S("16L")) == runway + 4);
        Assert.True(Module1.strstr(runway, S("34R")) == null);
        HWND__* hwnd = Module1.CreateMainWindow();
        Module1.hApWindow = Module1.CreateAutopilotDialog(hwnd);
        Output();
        // SendMessage reaches WndProc just as the direct calls above do.
        Module1.SendMessage(hwnd, 786u, 6u, 0);
        Assert.Equal(new[] { "window \"Autopilot panel\" brought to the front" }, Output());
    }

    [Fact]
    public void SpeechCompletionFreesTheEngine()
    {
        Module1.speechenginefree = false;
        // The handlers attached to SpeakCompleted are read from the synthesizer's private event
        // field and invoked directly, so no speech has to run.
        FieldInfo handlers = typeof(SpeechSynthesizer).GetField("SpeakCompleted", BindingFlags.Instance | BindingFlags.NonPublic);
        ((EventHandler<SpeakCompletedEventArgs>)handlers.GetValue(Module1.speechSynth)).Invoke(Module1.speechSynth, new SpeakCompletedEventArgs());
        Assert.True(Module1.speechenginefree);
    }
}
