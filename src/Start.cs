using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Speech.Synthesis;
using System.Text;

[assembly: InternalsVisibleTo("Tests")]

unsafe partial class Module1
{
    /// <summary>
    /// Size of the state block: the highest offset used, 59007688, plus its four bytes.
    /// </summary>
    internal const uint AutopilotSize = 59007692u;

    /// <summary>
    /// Check boxes of the autopilot dialog, the ones ResetDialogButtons clears.
    /// </summary>
    private static readonly ushort[] DialogButtons = { 40058, 40059, 40061, 40064, 40065, 40067, 40068, 40069, 40070, 40071, 40072, 40097 };
    /// <summary>
    /// Main menu items, the ones HandleMenus sets.
    /// </summary>
    private static readonly uint[] MenuItems = { 32777, 32778, 32779, 32780, 32781, 32782, 32783, 32784, 32785, 32786, 32787, 32788, 32789, 32791, 32792, 32793, 32794, 32799, 32800, 40001 };

    private delegate int WindowProcedure(HWND__* hWnd, uint message, uint wParam, int lParam);

    /// <summary>
    /// Kept here so the delegate behind the window class's procedure is never collected.
    /// </summary>
    private static readonly WindowProcedure mainWindowProcedure = WndProc;

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HWND__* CreateDialogIndirectParamA(HINSTANCE__* hInstance, void* lpTemplate, HWND__* hWndParent, void* lpDialogFunc, int dwInitParam);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern void* calloc(uint count, uint size);

    internal static int Main()
    {
        module_init();
        HWND__* hwnd = CreateMainWindow();
        hApWindow = CreateAutopilotDialog(hwnd);
        // Hot keys 1 to 7 are Ctrl+Alt (3) with the digit key.
        for (int id = 1; id <= 7; id++)
            RegisterHotKey(hwnd, id, 3u, (uint)('0' + id));
        HandleMenus(hwnd);
        tagMSG msg;
        while (GetMessageA(&msg, null, 0u, 0u) != 0)
        {
            if (IsDialogMessageA(hApWindow, &msg) == 0)
            {
                TranslateMessage(&msg);
                DispatchMessageA(&msg);
            }
        }
        // WM_QUIT carries the code given to PostQuitMessage.
        return (int)(uint)msg.wParam;
    }

    /// <summary>
    /// Registers the class that WndProc serves and creates the shown main window with its menu.
    /// </summary>
    internal static HWND__* CreateMainWindow()
    {
        sbyte* className = CString("AutopilotMain");
        tagWNDCLASSEXA windowClass = new tagWNDCLASSEXA();
        windowClass.cbSize = (uint)sizeof(tagWNDCLASSEXA);
        windowClass.lpfnWndProc = Marshal.GetFunctionPointerForDelegate(mainWindowProcedure);
        windowClass.lpszClassName = className;
        RegisterClassExA(&windowClass);
        // Item captions are left empty.
        sbyte* empty = CString("");
        HMENU__* menu = CreatePopupMenu();
        foreach (uint item in MenuItems)
            AppendMenuA(menu, 0u, item, empty);
        // 0xCF0000 is WS_OVERLAPPEDWINDOW.
        HWND__* hwnd = CreateWindowExA(0u, className, CString("Autopilot"), 0xCF0000u, 0, 0, 640, 480, null, menu, null, null);
        ShowWindow(hwnd, 1);
        return hwnd;
    }

    /// <summary>
    /// Allocates the zeroed state block, loads the navigation data beside the program, connects to
    /// the simulator and sets up speech.
    /// </summary>
    internal static void module_init()
    {
        app = (Autopilot*)calloc(1u, AutopilotSize);
        DoubleAt(app, BankFactor) = 1d;
        init_errors();
        LoadNavigationData(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "navdata.csv"));
        void* handle = null;
        if (SimConnect_Open(&handle, CString("Autopilot"), null, 0u, null, 0u) == 0)
            hSimConnect = handle;
        hFSimWindow = FindWindowA(CString("FS98MAIN"), null);
        speechSynth = new SpeechSynthesizer();
        speechSynth.SpeakCompleted += speechSynth_SpeakCompleted;
        speechenginefree = true;
    }

    /// <summary>
    /// Builds the autopilot dialog in memory: its check boxes, then the heading and altitude
    /// fields.
    /// </summary>
    internal static HWND__* CreateAutopilotDialog(HWND__* parent)
    {
        ushort* template = stackalloc ushort[1024];
        sbyte* empty = CString("");
        // WS_POPUP | WS_CAPTION | WS_SYSMENU | WS_VISIBLE, no DS_SETFONT, so no font name.
        ushort* p = InitDialog(template, CString("Autopilot panel"), 0x90C80000u, (ushort)(DialogButtons.Length + 2), null, 0, 10, 10, 180, 190);
        short y = 4;
        foreach (ushort id in DialogButtons)
        {
            // Class 0x80 is a button; style 3 (BS_AUTOCHECKBOX) with WS_CHILD | WS_VISIBLE.
            p = CreateDlgControl(p, 0x80, id, empty, 0x50000003u, 4, y, 100, 12);
            y += 14;
        }
        // Class 0x81 is an edit field, with WS_CHILD | WS_VISIBLE | WS_BORDER.
        p = CreateDlgControl(p, 0x81, HeadingDisplay, empty, 0x50800000u, 110, 4, 60, 12);
        CreateDlgControl(p, 0x81, AltitudeDisplay, empty, 0x50800000u, 110, 18, 60, 12);
        return CreateDialogIndirectParamA(null, template, parent, null, 0);
    }

    /// <summary>
    /// A zero-terminated copy that lives as long as the program, for the start's names and titles.
    /// </summary>
    private static sbyte* CString(string text)
    {
        return (sbyte*)Marshal.StringToHGlobalAnsi(text);
    }

    /// <summary>
    /// Fills vor, ndb, rw, fix, icao, wp and aircrafts from a file of one record a line: the table,
    /// then name, ident, latitude, longitude, frequency, elevation and runway heading, as far as
    /// the table's record holds them. Positions stay in degrees.
    /// </summary>
    internal static void LoadNavigationData(string path)
    {
        string[][] records = File.ReadAllLines(path).Where(line => line.Length > 0 && line[0] != '#').Select(line => line.Split(',')).ToArray();
        vor = LoadTable(records, "vor", NavaidSize, 0u, out vorindexmax, 0, NavaidIdent, NavaidLatitude, NavaidLongitude, NavaidFrequency, NavaidElevation);
        ndb = LoadTable(records, "ndb", NavaidSize, 0u, out ndbindexmax, 0, NavaidIdent, NavaidLatitude, NavaidLongitude, NavaidFrequency, NavaidElevation);
        rw = LoadTable(records, "rw", NavaidSize, 0u, out rwindexmax, 0, NavaidIdent, NavaidLatitude, NavaidLongitude, NavaidFrequency, NavaidElevation, RunwayHeading);
        fix = LoadTable(records, "fix", NavaidSize, 0u, out fixindexmax, 0, NavaidIdent, NavaidLatitude, NavaidLongitude, NavaidFrequency, NavaidElevation);
        icao = LoadTable(records, "airport", AirportSize, 0u, out airportindexmax, 0, AirportIdent, AirportLatitude, AirportLongitude, -1, AirportElevation);
        wp = LoadTable(records, "wp", WaypointSize, 0u, out waypointindexmax, 0, -1, WaypointLatitude, WaypointLongitude);
        // ac_defined scans every one of the AircraftCount slots.
        aircrafts = LoadTable(records, "aircraft", AircraftSize, AircraftCount, out _, AircraftName);
    }

    /// <summary>
    /// fields gives the record offset of each column after the table name, -1 for a column the
    /// record lacks. The first two are text, cut to fit before the next field; the rest are numbers.
    /// </summary>
    private static void* LoadTable(string[][] records, string table, int size, uint slots, out int count, params int[] fields)
    {
        string[][] rows = records.Where(record => record[0] == table).ToArray();
        count = rows.Length;
        byte* data = (byte*)calloc(Math.Max((uint)rows.Length, slots), (uint)size);
        for (int i = 0; i < rows.Length; i++)
        {
            byte* record = data + i * size;
            for (int f = 0; f < fields.Length && f + 1 < rows[i].Length; f++)
            {
                string value = rows[i][f + 1].Trim();
                if (fields[f] < 0 || value.Length == 0)
                    continue;
                if (f < 2)
                {
                    byte[] text = Encoding.ASCII.GetBytes(value);
                    int capacity = fields.Where(other => other > fields[f]).DefaultIfEmpty(size).Min() - fields[f] - 1;
                    Marshal.Copy(text, 0, (IntPtr)(record + fields[f]), Math.Min(text.Length, capacity));
                }
                else
                    DoubleAt(record, fields[f]) = double.Parse(value, CultureInfo.InvariantCulture);
            }
        }
        return data;
    }
}
