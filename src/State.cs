using System.Speech.Synthesis;

/// <summary>
/// The state block that app points to. Its size is set by the start, not by fields: Module1 reads
/// it only through byte offsets.
/// </summary>
struct Autopilot
{
}

/// <summary>
/// A position: x is longitude, y latitude and z altitude.
/// </summary>
struct VECTOR3
{
    public double x;
    public double y;
    public double z;
}

unsafe partial class Module1
{
    /// <summary>
    /// DEG turns radians into degrees and RAD degrees into radians.
    /// </summary>
    private const double DEG = 180d / System.Math.PI;
    private const double RAD = System.Math.PI / 180d;

    internal static Autopilot* app;
    internal static void* hSimConnect;
    internal static SpeechSynthesizer speechSynth;
    internal static bool speechenginefree;

    internal static HWND__* hApWindow;
    internal static HWND__* hEfisWindow;
    internal static HWND__* hFSimWindow;
    internal static HMENU__* hMenu;

    /// <summary>
    /// Sim rate, 1 for real time. Integrals grow by error / timeacc.
    /// </summary>
    internal static double timeacc = 1d;
    internal static double simtime;
    /// <summary>
    /// Largest target bank in degrees.
    /// </summary>
    internal static double maxbank = 25d;
    internal static double range_multiplier = 1d;

    internal static bool fp_running;
    internal static bool fp_imported;
    internal static bool fp_loaded;
    internal static bool fp_saved;
    internal static bool fp_paused;
    internal static bool fp_userinput;
    internal static bool recording;
    internal static bool display_latlon;

    internal static int mapmode;
    internal static float useroffsx;
    internal static float useroffsy;

    /// <summary>
    /// Database tables in the Navaid, Airport, Waypoint and Aircraft record layouts, and the count
    /// of records each holds.
    /// </summary>
    internal static void* vor;
    internal static void* ndb;
    internal static void* rw;
    internal static void* icao;
    internal static void* wp;
    internal static void* fix;
    internal static void* aircrafts;
    internal static int vorindexmax;
    internal static int ndbindexmax;
    internal static int rwindexmax;
    internal static int airportindexmax;
    internal static int waypointindexmax;
    internal static int fixindexmax;

    internal static int trackingmode;
    internal static int trackingtarget;
    internal static int trackingtargets;
    internal static int trackingstep;
    internal static double beforetouchandgospeed;
    internal static bool use_trueheadings;
    internal static bool ouse_trueheadings;
    internal static bool reachedaltitudeflag;

    internal static bool ils_throttle_zero_set;
    internal static bool ils_app_speed_set;
    internal static bool ils_flare_set;
    internal static bool ils_finals_set;
    internal static bool ils_breaks_set;
    internal static bool say1000;
    internal static bool say500;
    internal static bool say100;
    internal static bool say50;
}
