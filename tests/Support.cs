using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

// The tests share Module1's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Byte offsets into the state block and a target record, as Module1's Layout names them.
/// </summary>
static class Offset
{
    public const int SwitchState = 58466312, AltitudeFeet = 58467016, TaxiMode = 59005717, Heading = 59005912;
    public const int GroundSpeed = 59006008, AirSpeed = 59006016, BankFactor = 59006040, OnGround = 59006233;
    public const int HeadingDifference = 59006272, CurrentPitch = 59006424, CurrentBank = 59006472;
    public const int Longitude = 59006504, Latitude = 59006512, SelectedAltitude = 59007208, TargetSpeed = 59007240;
    public const int TargetCount = 59007348, SelectedHeading = 59007400, HeadingErrorSum = 59007408;
    public const int TargetBank = 59007416, TargetPitch = 59007432, BankErrorSum = 59007496;
    public const int GroundSpeedErrorSum = 59007232, AirSpeedErrorSum = 59007256;
    public const int SpeedFlag = 59007637, SpeedMode = 59007688;
    public const int TargetSize = 456, EntryName = 12, EntryIdent = 76, EntryType = 332, EntryFrequency = 336;
    public const int EntryLatitude = 344, EntryLongitude = 352, EntryElevation = 360, EntryCourse = 408;
    public const int EntryGlideSlope = 416, EntryRange = 448;
    public const uint NavaidSize = 120, NavaidTemporary = 113;
}

/// <summary>
/// A zeroed state block and the shipped navigation data, loaded by the program's own loader,
/// with no simulator connection.
/// </summary>
public unsafe class BlockTest : IDisposable
{
    protected const double RAD = Math.PI / 180d;

    private readonly bool started;

    /// <summary>
    /// started: through module_init, with the simulator connection, instead of a bare block.
    /// </summary>
    protected BlockTest(bool started = false)
    {
        this.started = started;
        if (started)
            Module1.module_init();
        else
        {
            Module1.app = (Autopilot*)Module1.calloc(1u, Module1.AutopilotSize);
            Module1.LoadNavigationData(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "navdata.csv"));
            Module1.hSimConnect = null;
            D(Offset.BankFactor) = 1d;
        }
        Module1.hApWindow = null;
        Module1.hEfisWindow = null;
        Module1.timeacc = 1d;
        Module1.range_multiplier = 1d;
    }

    public void Dispose()
    {
        if (started)
            Module1.module_deinit();
        else
            Module1.free(Module1.app);
        Module1.app = null;
    }

    protected static ref double D(int offset) => ref *(double*)((byte*)Module1.app + offset);
    protected static ref int I(int offset) => ref *(int*)((byte*)Module1.app + offset);
    protected static ref byte B(int offset) => ref *((byte*)Module1.app + offset);
    protected static byte* Target(int index) => (byte*)Module1.app + index * Offset.TargetSize;

    /// <summary>
    /// A zero-terminated copy that the test may write into; never freed.
    /// </summary>
    protected static sbyte* S(string text) => (sbyte*)Marshal.StringToHGlobalAnsi(text);
    protected static string Text(sbyte* text) => new string(text);
}

/// <summary>
/// The program's start: module_init (block, data, simulator connection, speech) through the
/// native stand-in, torn down by module_deinit.
/// </summary>
public unsafe class ProgramTest : BlockTest
{
    [DllImport("user32.dll")]
    private static extern int StandInOutput(byte[] buffer, int size);

    protected ProgramTest() : base(true)
    {
        Output();
    }

    /// <summary>
    /// The lines the stand-in printed since the last call.
    /// </summary>
    protected static string[] Output()
    {
        byte[] buffer = new byte[65536];
        int length = StandInOutput(buffer, buffer.Length);
        return Encoding.ASCII.GetString(buffer, 0, length).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// The client events the simulator received since the last call, as "event data".
    /// </summary>
    protected static string[] Events()
    {
        return Output().Where(line => line.StartsWith("simulator event ")).Select(line => line.Substring(16).Replace(" data", "")).ToArray();
    }
}
