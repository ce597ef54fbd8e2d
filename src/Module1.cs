/*
 * Steers a flight simulator's user aircraft and keeps its navigation state inside one flat native
 * memory block. Fixed byte offsets describe a table of navigation targets at the start of that
 * block, followed by scalar autopilot fields, and small ref helpers read and write doubles, ints
 * and bytes at those offsets. Heading, bank, pitch and speed requests compute errors, store them
 * and pass control to the control routines, while numbered client events reach the simulator
 * through SimConnect only when a connection handle exists. Nearby database entries are copied into
 * the target table, and range, distance and bearing checks share two three-double scratch slots in
 * the block. Dialog-template builders, menu and hotkey handling, C-string utilities and native
 * string handling round this out, on top of P/Invoke bindings to Win32, the C and C++ runtimes,
 * SFML, an XML parser, Winsock and SimConnect.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Speech.Synthesis;

unsafe partial class Module1
{
    #region Layout

    /// <summary>
    /// Earth's radius in metres. IsTargetInRange and DistanceToTarget multiply the result of
    /// GreatCircleAngle by it to get a distance that is compared with, or returned as, metres.
    /// </summary>
    private const double EarthRadius = 6.378e+06;
    /// <summary>
    /// Cap on the target count returned by the AddNearby methods. Target slots start at byte 0 of
    /// app, so 128,000 slots of 456 bytes end at byte 58,368,000, below the smallest scalar offset
    /// further down (58,466,312). Targets and scalar state therefore do not overlap within the
    /// capped range.
    /// </summary>
    private const int MaxTargets = 128000;

    /// <summary>
    /// Size of one target entry; the fields below are byte offsets inside an entry. For example,
    /// entry 3 begins at byte 3 × 456 = 1368 of app, and its latitude double sits at 1368 + 344 =
    /// 1712.
    /// </summary>
    private const int TargetSize = 456;
    /// <summary>
    /// The name field runs from byte 12 up to the ident at 76, which gives 64 bytes. CopyCString
    /// writes into it without a bound, so source names must fit in that space including the
    /// terminator.
    /// </summary>
    private const int EntryName = 12;
    /// <summary>
    /// The ident field runs from byte 76 to the type at 332. Waypoint and fix entries copy their
    /// name into it, and the other kinds copy the database ident at offset 10.
    /// </summary>
    private const int EntryIdent = 76;
    /// <summary>
    /// Int type code set by the AddNearby methods: 4 fix, 5 VOR, 9 NDB, 12 waypoint, 13 airport, 14
    /// runway with a frequency, 15 runway without one. IsTargetInRange also treats types 1 and 2 as
    /// always in range.
    /// </summary>
    private const int EntryType = 332;
    private const int EntryFrequency = 336;
    /// <summary>
    /// Latitude and longitude are stored after multiplication by RAD, while the database tables
    /// keep the values that are compared against app's position multiplied by DEG. The two stores
    /// therefore hold positions in different angular units.
    /// </summary>
    private const int EntryLatitude = 344;
    private const int EntryLongitude = 352;
    private const int EntryElevation = 360;
    /// <summary>
    /// StorePositions reads the altitude as the third coordinate of a target. None of the AddNearby
    /// methods write it, so those entries keep whatever the slot already held there.
    /// </summary>
    private const int EntryAltitude = 384;
    private const int EntryCourse = 408;
    private const int EntryGlideSlope = 416;
    /// <summary>
    /// Range is multiplied by range_multiplier and 1000 and compared with a distance in metres, so
    /// 600 means 600 km at a multiplier of 1.
    /// </summary>
    private const int EntryRange = 448;

    /// <summary>
    /// Record layout shared by the vor, ndb, rw and fix tables, 120 bytes each. The name is a C
    /// string at offset 0, and the position and elevation are doubles.
    /// </summary>
    private const int NavaidSize = 120;
    private const int NavaidIdent = 10;
    private const int NavaidFrequency = 56;
    private const int NavaidLatitude = 64;
    private const int NavaidLongitude = 72;
    private const int NavaidElevation = 80;
    /// <summary>
    /// Double used only for rw records; AddNearbyRunways copies it into the target's course.
    /// </summary>
    private const int RunwayHeading = 96;
    /// <summary>
    /// Byte flag in fix records. A value of 1 marks an entry that RemoveTrailingTemporaryFixes pops
    /// off the end of the table.
    /// </summary>
    private const int NavaidTemporary = 113;

    /// <summary>
    /// Record layout of the icao airport table, 88 bytes per record, with the name at offset 0 and
    /// position and elevation as doubles.
    /// </summary>
    private const int AirportSize = 88;
    private const int AirportIdent = 10;
    private const int AirportLatitude = 56;
    private const int AirportLongitude = 64;
    private const int AirportElevation = 72;

    /// <summary>
    /// Record layout of the wp table, 40 bytes per record. The name at offset 0 serves as both name
    /// and ident when copied into a target.
    /// </summary>
    private const int WaypointSize = 40;
    private const int WaypointLatitude = 16;
    private const int WaypointLongitude = 24;

    /// <summary>
    /// Record layout of the aircrafts table, which holds 640 records of 1040 bytes (665,600 bytes
    /// in all), with a C-string name at offset 384 that ac_defined compares.
    /// </summary>
    private const int AircraftSize = 1040;
    private const int AircraftName = 384;
    private const uint AircraftCount = 640u;

    /// <summary>
    /// Byte offsets of scalar fields inside the same block as the target table. The flight-control
    /// methods read them through an Autopilot* parameter, and the other methods read them through
    /// app, so both views share this layout.
    /// </summary>
    private const int SwitchState = 58466312;
    private const int AltitudeFeet = 58467016;
    private const int TaxiMode = 59005717;
    /// <summary>
    /// OwnPosition and OtherPosition each hold three consecutive doubles (longitude, latitude,
    /// altitude). 59005744 + 24 = 59005768, so the second slot begins directly after the first, and
    /// both are read as VECTOR3 values.
    /// </summary>
    private const int OwnPosition = 59005744;
    private const int OtherPosition = 59005768;
    /// <summary>
    /// Current heading compared by headingdiff in SteerToHeading; ResetToCurrentFlightState also
    /// copies it into SelectedHeading.
    /// </summary>
    private const int Heading = 59005912;
    private const int GroundSpeed = 59006008;
    /// <summary>
    /// SteerToHeading multiplies the clamped bank by this value only when it is below 1, so values
    /// of 1 or more leave the bank unscaled.
    /// </summary>
    private const int BankFactor = 59006040;
    /// <summary>
    /// Byte flag: when nonzero, SetSpeed uses ground speed control, and SteerToHeading may zero the
    /// bank and always steers on the ground.
    /// </summary>
    private const int OnGround = 59006233;
    private const int HeadingDifference = 59006272;
    private const int HeadingUpdateTime = 59006328;
    private const int CurrentPitch = 59006424;
    private const int CurrentBank = 59006472;
    private const int Longitude = 59006504;
    private const int Latitude = 59006512;
    private const int Altitude = 59006520;
    private const int SelectedAltitude = 59007208;
    private const int TargetSpeed = 59007240;
    /// <summary>
    /// Int count of valid target entries, which bounds the scan in AirportHasIlsRunway.
    /// </summary>
    private const int TargetCount = 59007348;
    private const int SelectedHeading = 59007400;
    /// <summary>
    /// Integral of heading error. SteerToHeading adds to it, and init_errors resets it to zero.
    /// </summary>
    private const int HeadingErrorSum = 59007408;
    private const int TargetBank = 59007416;
    private const int TargetPitch = 59007432;

    #endregion

    #region Declarations

    /// <summary>
    /// Every import carries SuppressUnmanagedCodeSecurity, which skips the runtime's security stack
    /// walk on each call. ThisCall imports are C++ member functions whose first argument is the
    /// object pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcp100.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void RegisterFacet(std.locale.facet* facet);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcp100.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern void RaiseLengthError(sbyte* message);

    /// <summary>
    /// Fills the structure with the current time in UTC; GetLocalTime further down fills it in
    /// local time instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern void GetSystemTime(_SYSTEMTIME* systemTime);

    /// <summary>
    /// Blocks the calling thread. SetSimRate calls it for 500 ms on each loop pass, so a rate
    /// change of several steps stalls the caller for seconds.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern void Sleep(uint milliseconds);

    /// <summary>
    /// Returns an HRESULT where 0 means success. SetSimRate counts a rate step only on that value.
    /// The client event IDs passed here must already be mapped to simulator events with
    /// SimConnect_MapClientEventToSimEvent.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_TransmitClientEvent(void* hSimConnect, uint ObjectID, uint EventID, uint dwData, uint GroupID, uint Flags);

    /// <summary>
    /// Writes a data-definition block of ArrayCount items of cbUnitSize bytes each from pDataSet to
    /// the object.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_SetDataOnSimObject(void* hSimConnect, uint DefineID, uint ObjectID, uint Flags, uint ArrayCount, uint cbUnitSize, void* pDataSet);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcp100.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern void RaiseOutOfRange(sbyte* message);

    /// <summary>
    /// Bound to the C runtime malloc through EntryPoint, so blocks from it belong to the same heap
    /// as delete and free below.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", EntryPoint="malloc", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern void* @new(uint size);

    /// <summary>
    /// Overload that copy-constructs an exception into target from source, as opposed to the
    /// overload taking a message pointer's address.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcp100.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern std.exception* ConstructException(std.exception* target, std.exception* source);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcp100.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern void ReleaseMemory(void* block);

    /// <summary>
    /// Handles overlapping ranges. StringAssign uses it to copy a short string's inline bytes
    /// together with the terminator.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern void* memmove(void* destination, void* source, uint count);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", EntryPoint="free", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern void delete(void* block);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcp100.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DestroyException(std.exception* exception);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcp100.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern std.exception* ConstructException(std.exception* target, sbyte** message);

    /// <summary>
    /// ANSI message box returning the button ID pressed; the MessageBox method further down only
    /// forwards to it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int MessageBoxA(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GetWindowTextA(HWND__* hWnd, sbyte* lpString, int nMaxCount);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("gdi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int DeleteObject(void* ho);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int EndDialog(HWND__* hDlg, int nResult);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HWND__* SetFocus(HWND__* hWnd);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HWND__* GetDlgItem(HWND__* hDlg, int nIDDlgItem);

    /// <summary>
    /// The four Global memory calls follow the usual pattern: allocate, lock to get a pointer,
    /// unlock, and free only if ownership was not handed to another API such as the clipboard.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern void* GlobalFree(void* hMem);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GlobalUnlock(void* hMem);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern void* GlobalLock(void* hMem);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern void* GlobalAlloc(uint uFlags, uint dwBytes);

    /// <summary>
    /// With cbMultiByte of -1 the input is read up to its terminator and the count includes it, and
    /// with cchWideChar of 0 the call returns the needed size without writing anything. InitDialog
    /// relies on both behaviours.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int MultiByteToWideChar(uint CodePage, uint dwFlags, sbyte* lpMultiByteStr, int cbMultiByte, char* lpWideCharStr, int cchWideChar);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcp100.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern std.locale.facet* DecrementFacetReference(std.locale.facet* facet);

    /// <summary>
    /// The SFML destroy and construct imports act on storage owned by the caller: the pointer is
    /// the object itself, and destroying it does not free that storage.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DestroyRectangleShape(sf.RectangleShape* shape);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DestroyImage(sf.Image* image);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-system-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DestroySfString(sf.String* str);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DestroyText(sf.Text* text);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DestroyVertexArray(sf.VertexArray* vertices);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DestroySprite(sf.Sprite* sprite);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DestroyCircleShape(sf.CircleShape* shape);

    /// <summary>
    /// Plays a sound by name or file. The flags decide how the name is read and whether the call
    /// waits for the sound to finish.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("winmm.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int PlaySoundA(sbyte* pszSound, HINSTANCE__* hmod, uint fdwSound);

    /// <summary>
    /// SimConnect answers weather requests asynchronously, and the reply carries RequestID so the
    /// dispatch code can match it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_WeatherRequestObservationAtStation(void* hSimConnect, uint RequestID, sbyte* szICAO);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern int rename(sbyte* oldName, sbyte* newName);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern int strncmp(sbyte* first, sbyte* second, uint count);

    /// <summary>
    /// Returns 0.0 when the text does not start with a number, so that result cannot be told apart
    /// from a real zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern double atof(sbyte* text);

    /// <summary>
    /// The xmlParser imports are member functions on an XMLNode. Those with a result parameter
    /// construct the returned node into caller storage, which must later be released with
    /// XmlDestroyNode.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("xmlParser.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sbyte* XmlGetText(XMLNode* node, sbyte* buffer, int* length);

    /// <summary>
    /// Overload that takes the child index by pointer, while the overload below takes it by value.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("xmlParser.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern XMLNode* XmlGetChildNode(XMLNode* node, XMLNode* result, sbyte* name, int* index);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("xmlParser.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sbyte* XmlGetName(XMLNode* node, int index);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("xmlParser.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern XMLNode* XmlGetChildNode(XMLNode* node, XMLNode* result, sbyte* name, int index);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("xmlParser.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern int XmlCountChildren(XMLNode* node, sbyte* name);

    /// <summary>
    /// Unlike the other xmlParser imports this one uses Cdecl, so the node is passed as an ordinary
    /// first argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("xmlParser.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern XMLNode* XmlGetChildWithAttribute(XMLNode* node, sbyte* name, sbyte* attribute);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("xmlParser.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern XMLNode* XmlGetParent(XMLNode* node, XMLNode* result);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("xmlParser.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void XmlDestroyNode(XMLNode* node);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int FindClose(void* hFindFile);

    /// <summary>
    /// Returns zero when no more files match or on error. The search handle from FindFirstFileA
    /// must be released with FindClose.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int FindNextFileA(void* hFindFile, _WIN32_FIND_DATAA* lpFindFileData);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal static extern int toupper(int c);

    /// <summary>
    /// Returns INVALID_HANDLE_VALUE, not null, when nothing matches.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern void* FindFirstFileA(sbyte* lpFileName, _WIN32_FIND_DATAA* lpFindFileData);

    /// <summary>
    /// By Win32 convention the returned value is greater than 32 on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("shell32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HINSTANCE__* ShellExecuteA(HWND__* hwnd, sbyte* lpOperation, sbyte* lpFile, sbyte* lpParameters, sbyte* lpDirectory, int nShowCmd);

    /// <summary>
    /// Clipboard use must follow OpenClipboard, EmptyClipboard, SetClipboardData, CloseClipboard,
    /// in that order. A handle accepted by SetClipboardData is owned by the system afterwards.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern int CloseClipboard();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern void* SetClipboardData(uint uFormat, void* hMem);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern int EmptyClipboard();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int OpenClipboard(HWND__* hWndNewOwner);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HWND__* GetFocus();

    /// <summary>
    /// Uses 32-bit values, so it can store window data but not a 64-bit pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SetWindowLongA(HWND__* hWnd, int nIndex, int dwNewLong);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GetWindowLongA(HWND__* hWnd, int nIndex);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GetWindowTextLengthA(HWND__* hWnd);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-window-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DestroySfmlWindow(sf.Window* window);

    /// <summary>
    /// The returned texture belongs to the render texture and is valid only as long as it lives.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.Texture* GetRenderTextureTexture(sf.RenderTexture* renderTexture);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DisplayRenderTexture(sf.RenderTexture* renderTexture);

    /// <summary>
    /// Returns 0 when the formatted text plus terminator does not fit in maxSize, and the buffer
    /// contents are then undefined.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern uint strftime(sbyte* buffer, uint maxSize, sbyte* format, tm* time);

    /// <summary>
    /// Colour, size and similar value arguments are passed by pointer because the C++ members take
    /// them by const reference.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void ClearRenderTarget(sf.RenderTarget* target, sf.Color* color);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetShapeFillColor(sf.Shape* shape, sf.Color* color);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetCircleRadius(sf.CircleShape* shape, float radius);

    /// <summary>
    /// Constructs a circle into the caller's storage and returns that same pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.CircleShape* CreateCircleShape(sf.CircleShape* shape, float radius, uint pointCount);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetShapeOutlineColor(sf.Shape* shape, sf.Color* color);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetRectangleSize(sf.RectangleShape* shape, sf.Vector2f* size);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetShapeOutlineThickness(sf.Shape* shape, float thickness);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetSpriteColor(sf.Sprite* sprite, sf.Color* color);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetOrigin(sf.Transformable* transformable, float x, float y);

    /// <summary>
    /// The bounds are written into the caller's result storage, which is also the pointer returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.FloatRect* GetSpriteGlobalBounds(sf.Sprite* sprite, sf.FloatRect* result);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetRotation(sf.Transformable* transformable, float angle);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.Sprite* CreateSprite(sf.Sprite* sprite, sf.Texture* texture);

    /// <summary>
    /// Returns a pointer to the vertex stored inside the array, so writes through it change the
    /// array directly.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.Vertex* GetVertex(sf.VertexArray* vertices, uint index);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.VertexArray* CreateVertexArray(sf.VertexArray* vertices, sf.PrimitiveType type, uint vertexCount);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void DrawToTarget(sf.RenderTarget* target, sf.Drawable* drawable, sf.RenderStates* states);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void MoveTransformable(sf.Transformable* transformable, float offsetX, float offsetY);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.Color* CreateColor(sf.Color* color, byte r, byte g, byte b, byte a);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetTextFillColor(sf.Text* text, sf.Color* color);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetTextCharacterSize(sf.Text* text, uint size);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetTextStyle(sf.Text* text, uint style);

    /// <summary>
    /// Converts the narrow text into the SFML string using the given locale.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-system-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.String* AssignSfString(sf.String* str, sbyte* text, std.locale* locale);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.Text* CreateText(sf.Text* text, sf.String* str, sf.Font* font, uint characterSize);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-window-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void ConstructSfmlWindow(sf.Window* window);

    /// <summary>
    /// The result is negative while the key is down, and its low bit reflects the toggle state.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern short GetKeyState(int nVirtKey);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int MoveWindow(HWND__* hWnd, int X, int Y, int nWidth, int nHeight, int bRepaint);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetRenderTargetView(sf.RenderTarget* target, sf.View* view);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void ResetView(sf.View* view, sf.FloatRect* rectangle);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.View* CreateView(sf.View* view, sf.FloatRect* rectangle);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-window-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetWindowFlag(sf.Window* window, sf.WindowFlag value);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-window-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void SetWindowSize(sf.Window* window, sf.WindowSize* size);

    /// <summary>
    /// Shows the popup at screen coordinates, so client points need ClientToScreen first.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int TrackPopupMenu(HMENU__* hMenu, uint uFlags, int x, int y, int nReserved, HWND__* hWnd, tagRECT* prcRect);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int ClientToScreen(HWND__* hWnd, tagPOINT* lpPoint);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int DestroyMenu(HMENU__* hMenu);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int InsertMenuA(HMENU__* hMenu, uint uPosition, uint uFlags, uint uIDNewItem, sbyte* lpNewItem);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int AppendMenuA(HMENU__* hMenu, uint uFlags, uint uIDNewItem, sbyte* lpNewItem);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HMENU__* CreatePopupMenu();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern int _strnicmp(sbyte* first, sbyte* second, uint count);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("gdi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int DeleteDC(HDC__* hdc);

    /// <summary>
    /// C++ bool is one byte, so the return is marshalled as U1; the three other bool imports do the
    /// same.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    [return:MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static extern bool SaveImageToFile(sf.Image* image, std.String* filename);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.Image* ConstructImage(sf.Image* image);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("gdi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int BitBlt(HDC__* hdc, int x, int y, int cx, int cy, HDC__* hdcSrc, int x1, int y1, uint rop);

    /// <summary>
    /// Returns the object that was selected before, which should be selected back before the new
    /// object is deleted.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("gdi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern void* SelectObject(HDC__* hdc, void* h);

    /// <summary>
    /// Creates a bitmap matching the device context's format, for use as a target inside a
    /// compatible memory DC.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("gdi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HBITMAP__* CreateCompatibleBitmap(HDC__* hdc, int cx, int cy);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("gdi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GetDeviceCaps(HDC__* hdc, int index);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("gdi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HDC__* CreateCompatibleDC(HDC__* hdc);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HDC__* GetWindowDC(HWND__* hWnd);

    /// <summary>
    /// Every DC from GetDC or GetWindowDC must be given back with ReleaseDC, while DCs from
    /// CreateCompatibleDC are freed with DeleteDC instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int ReleaseDC(HWND__* hWnd, HDC__* hDC);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void ClearImage(sf.Image* image);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void CreateImageFromPixels(sf.Image* image, uint width, uint height, byte* pixels);

    /// <summary>
    /// With lpvBits null the call only fills in the bitmap info; with a buffer it copies cLines
    /// scan lines in the requested format.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("gdi32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GetDIBits(HDC__* hdc, HBITMAP__* hbm, uint start, uint cLines, void* lpvBits, tagBITMAPINFO* lpbmi, uint usage);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HDC__* GetDC(HWND__* hWnd);

    /// <summary>
    /// WndProc hands every message it does not handle to this default procedure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int DefWindowProcA(HWND__* hWnd, uint Msg, uint wParam, int lParam);

    /// <summary>
    /// Posts WM_QUIT, which makes GetMessageA return 0 and ends a standard message loop.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern void PostQuitMessage(int nExitCode);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SetForegroundWindow(HWND__* hWnd);

    /// <summary>
    /// Returns the item's previous check state, or 0xFFFFFFFF when the item does not exist.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern uint CheckMenuItem(HMENU__* hmenu, uint uIDCheckItem, uint uCheck);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int EnableMenuItem(HMENU__* hMenu, uint uIDEnableItem, uint uEnable);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HMENU__* GetMenu(HWND__* hWnd);

    /// <summary>
    /// Returns 0 on failure, otherwise the class atom.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern ushort RegisterClassExA(tagWNDCLASSEXA* windowClass);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HICON__* LoadCursorA(HINSTANCE__* hInstance, sbyte* lpCursorName);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HICON__* LoadIconA(HINSTANCE__* hInstance, sbyte* lpIconName);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int DispatchMessageA(tagMSG* lpmsg);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int TranslateMessage(tagMSG* lpMsg);

    /// <summary>
    /// IsDialogMessageA and TranslateAcceleratorA consume the message when they return nonzero, so
    /// TranslateMessage and DispatchMessageA must be skipped for it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int IsDialogMessageA(HWND__* hDlg, tagMSG* lpMsg);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int TranslateAcceleratorA(HWND__* hWnd, HACCEL__* hAccTable, tagMSG* lpMsg);

    /// <summary>
    /// Returns -1 on error and 0 on WM_QUIT, so a loop that tests only for nonzero keeps running
    /// after an error.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GetMessageA(tagMSG* lpMsg, HWND__* hWnd, uint wMsgFilterMin, uint wMsgFilterMax);

    /// <summary>
    /// An all-zero area, as IntRectInit produces, makes SFML load the whole image.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    [return:MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static extern bool LoadTextureFromFile(sf.Texture* texture, std.String* filename, sf.IntRect* area);

    /// <summary>
    /// Returns a pointer into the runtime's environment block, or null when the variable is not
    /// set, and the caller must not free it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern sbyte* getenv(sbyte* name);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    [return:MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static extern bool LoadFontFromFile(sf.Font* font, std.String* filename);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GetClientRect(HWND__* hWnd, tagRECT* lpRect);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    [return:MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static extern bool CreateRenderTexture(sf.RenderTexture* renderTexture, uint width, uint height, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool depthBuffer);

    /// <summary>
    /// Overload that attaches SFML rendering to an existing native window, while the overload
    /// further down only default-constructs.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.RenderWindow* CreateRenderWindow(sf.RenderWindow* window, HWND__* handle, sf.ContextSettings* settings);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int ShowWindow(HWND__* hWnd, int nCmdShow);

    /// <summary>
    /// The id given here arrives as wParam of WM_HOTKEY (786), which WndProc handles for ids 1 to
    /// 7.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int RegisterHotKey(HWND__* hWnd, int id, uint fsModifiers, uint vk);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HACCEL__* LoadAcceleratorsA(HINSTANCE__* hInstance, sbyte* lpTableName);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int LoadStringA(HINSTANCE__* hInstance, uint uID, sbyte* lpBuffer, int nBufferMax);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HWND__* CreateWindowExA(uint dwExStyle, sbyte* lpClassName, sbyte* lpWindowName, uint dwStyle, int x, int y, int nWidth, int nHeight, HWND__* hWndParent, HMENU__* hMenu, HINSTANCE__* hInstance, void* lpParam);

    /// <summary>
    /// Sockets are passed as 32-bit unsigned values throughout these Winsock imports.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int connect(uint s, sockaddr* name, int namelen);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern uint inet_addr(sbyte* cp);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern int WSAGetLastError();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern int WSACleanup();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern uint accept(uint s, sockaddr* addr, int* addrlen);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern int listen(uint s, int backlog);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int bind(uint s, sockaddr* name, int namelen);

    /// <summary>
    /// Returns INVALID_SOCKET (all bits set) on failure, after which WSAGetLastError gives the
    /// reason.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern uint socket(int af, int type, int protocol);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern ushort htons(ushort hostshort);

    /// <summary>
    /// Returns a pointer to a static buffer that the next call overwrites.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern sbyte* inet_ntoa(in_addr address);

    /// <summary>
    /// The returned structure is owned by Winsock and is overwritten by the next call on the same
    /// thread.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern hostent* gethostbyname(sbyte* name);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int gethostname(sbyte* hostname, int cbHostname);

    /// <summary>
    /// Must succeed before any other Winsock call, and each successful call is paired with one
    /// WSACleanup.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int WSAStartup(ushort wVersionRequired, WSAData* lpWSAData);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int send(uint s, sbyte* buf, int len, int flags);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern int* _errno();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern int closesocket(uint s);

    /// <summary>
    /// Returns 0 when the peer has closed the connection and a negative value on error.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ws2_32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int recv(uint s, sbyte* buf, int len, int flags);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern void ExitThread(uint dwExitCode);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern void* malloc(uint size);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int KillTimer(HWND__* hWnd, uint uIDEvent);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SetCurrentDirectoryA(sbyte* pathname);

    /// <summary>
    /// Returns 1 when checked and 2 when indeterminate; ResetDialogButtons treats any nonzero value
    /// as checked.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern uint IsDlgButtonChecked(HWND__* hDlg, int nIDButton);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int EnableWindow(HWND__* hWnd, int bEnable);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SetWindowPos(HWND__* hWnd, HWND__* hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int OffsetRect(tagRECT* lprc, int dx, int dy);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int CopyRect(tagRECT* lprcDst, tagRECT* lprcSrc);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GetWindowRect(HWND__* hWnd, tagRECT* lpRect);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HWND__* GetDesktopWindow();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HWND__* GetParent(HWND__* hWnd);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int DestroyWindow(HWND__* hWnd);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_Close(void* hSimConnect);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal static extern int isdigit(int c);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_WeatherRequestObservationAtNearestStation(void* hSimConnect, uint RequestID, float lat, float lon);

    /// <summary>
    /// Same structure as GetSystemTime, filled in local time.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern void GetLocalTime(_SYSTEMTIME* systemTime);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_RetrieveString(SIMCONNECT_RECV* pData, uint cbData, void* pStringV, sbyte** pszString, uint* pcbString);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int CheckDlgButton(HWND__* hDlg, int nIDButton, uint uCheck);

    /// <summary>
    /// Requests data on every object of the given type within dwRadiusMeters of the user aircraft;
    /// replies arrive asynchronously.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_RequestDataOnSimObjectType(void* hSimConnect, uint RequestID, uint DefineID, uint dwRadiusMeters, SIMCONNECT_SIMOBJECT_TYPE type);

    /// <summary>
    /// Milliseconds since the system started; it wraps to zero after about 49.7 days.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern uint GetTickCount();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HWND__* FindWindowA(sbyte* lpClassName, sbyte* lpWindowName);

    /// <summary>
    /// Requests a data definition for one object, either once or periodically depending on Period.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_RequestDataOnSimObject(void* hSimConnect, uint RequestID, uint DefineID, uint ObjectID, SIMCONNECT_PERIOD Period, uint Flags, uint origin, uint interval, uint limit);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_SubscribeToSystemEvent(void* hSimConnect, uint EventID, sbyte* SystemEventName);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_SetNotificationGroupPriority(void* hSimConnect, uint GroupID, uint uPriority);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_AddClientEventToNotificationGroup(void* hSimConnect, uint GroupID, uint EventID, int bMaskable);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_MapClientEventToSimEvent(void* hSimConnect, uint EventID, sbyte* EventName);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_AddToDataDefinition(void* hSimConnect, uint DefineID, sbyte* DatumName, sbyte* UnitsName, SIMCONNECT_DATATYPE DatumType, float fEpsilon, uint DatumID);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int InvalidateRect(HWND__* hWnd, tagRECT* lpRect, int bErase);

    /// <summary>
    /// Writes the new connection handle through phSimConnect and returns 0 on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("SimConnect.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SimConnect_Open(void** phSimConnect, sbyte* szName, HWND__* hWnd, uint UserEventWin32, void* hEventHandle, uint ConfigIndex);

    /// <summary>
    /// Keeps hidden state between calls, so one tokenising pass must finish before another starts,
    /// and the input text is modified in place.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern sbyte* strtok(sbyte* text, sbyte* delimiters);

    /// <summary>
    /// Copies lpDefault when the key is missing and returns the number of characters copied, not
    /// counting the terminator.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern uint GetPrivateProfileStringA(sbyte* lpAppName, sbyte* lpKeyName, sbyte* lpDefault, sbyte* lpReturnedString, uint nSize, sbyte* lpFileName);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int WritePrivateProfileStringA(sbyte* lpAppName, sbyte* lpKeyName, sbyte* lpString, sbyte* lpFileName);

    /// <summary>
    /// Returns 0 both when the user cancels and on error.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("comdlg32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GetSaveFileNameA(tagOFNA* ofn);

    /// <summary>
    /// When the buffer is too small, returns the needed size including the terminator and writes
    /// nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("kernel32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern uint GetCurrentDirectoryA(uint nBufferLength, sbyte* lpBuffer);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("comdlg32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int GetOpenFileNameA(tagOFNA* ofn);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern int ftell(_iobuf* stream);

    /// <summary>
    /// Bound to the C runtime strstr through EntryPoint; the strstr method further down forwards to
    /// it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", EntryPoint="strstr", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern sbyte* FindSubstring(sbyte* text, sbyte* subString);

    /// <summary>
    /// Reads at most maxCount - 1 characters and keeps the newline, which trim removes. Returns
    /// null at end of file or on error.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern sbyte* fgets(sbyte* buffer, int maxCount, _iobuf* stream);

    /// <summary>
    /// Becomes nonzero only after a read has tried to go past the end, not when the position merely
    /// reaches it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern int feof(_iobuf* stream);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern int fseek(_iobuf* stream, int offset, int origin);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern int fputs(sbyte* text, _iobuf* stream);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern int fclose(_iobuf* stream);

    /// <summary>
    /// Returns null when the file cannot be opened.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern _iobuf* fopen(sbyte* fileName, sbyte* mode);

    /// <summary>
    /// Returns 0 on success and otherwise an MCI error code.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("winmm.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern uint mciSendStringA(sbyte* lpstrCommand, sbyte* lpstrReturnString, uint uReturnLength, HWND__* hWndCallback);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("winmm.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal static extern uint mciSendCommandA(uint mciId, uint uMsg, uint dwParam1, uint dwParam2);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern HWND__* GetActiveWindow();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern int fflush(_iobuf* stream);

    /// <summary>
    /// Sends synchronously and returns after the target window procedure has handled the message.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SendMessageA(HWND__* hWnd, uint Msg, uint wParam, int lParam);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern int SetDlgItemTextA(HWND__* hDlg, int nIDDlgItem, sbyte* lpString);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("user32.dll", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
    internal unsafe static extern uint GetDlgItemTextA(HWND__* hDlg, int nIDDlgItem, sbyte* lpString, int cchMax);

    /// <summary>
    /// Pads with zeros up to count but writes no terminator when the source is count bytes or
    /// longer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern sbyte* strncpy(sbyte* destination, sbyte* source, uint count);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal static extern int rand();

    /// <summary>
    /// Seeds the C runtime generator used by rand.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal static extern void srand(uint seed);

    /// <summary>
    /// Default-constructs a texture in place in caller storage; the font, render texture and render
    /// window constructors below work the same way.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void ConstructTexture(sf.Texture* texture);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.Texture* InitializeTexture(sf.Texture* texture);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void ConstructFont(sf.Font* font);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.Font* InitializeFont(sf.Font* font);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-system-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.Clock* InitializeClock(sf.Clock* clock);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.RectangleShape* CreateRectangleShape(sf.RectangleShape* shape, sf.Vector2f* size);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void ConstructRenderTexture(sf.RenderTexture* renderTexture);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.RenderTexture* InitializeRenderTexture(sf.RenderTexture* renderTexture);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern void ConstructRenderWindow(sf.RenderWindow* window);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("sfml-graphics-2.dll", SetLastError=true, CallingConvention=CallingConvention.ThisCall)]
    internal unsafe static extern sf.RenderWindow* CreateRenderWindow(sf.RenderWindow* window);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcp100.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern std.locale._Locimp* GetGlobalLocale();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcp100.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern std.locale._Locimp* InitLocale();

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern void free(void* block);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern void* memchr(void* buffer, int value, uint count);

    /// <summary>
    /// Bound to the C runtime time entry point, and the time wrapper further down forwards to it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", EntryPoint="time", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern long _time64(long* time);

    /// <summary>
    /// Normalises out-of-range fields of the structure in place before converting it to a time
    /// value.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern long _mktime64(tm* time);

    /// <summary>
    /// Bound to localtime, whose result is a static structure overwritten by the next call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", EntryPoint="localtime", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern tm* _localtime64(long* time);

    /// <summary>
    /// Returns the fractional part and stores the integral part through the pointer, both with the
    /// sign of value.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt.dll", SetLastError=true, CallingConvention=CallingConvention.Cdecl)]
    internal unsafe static extern double modf(double value, double* integerPart);

    #endregion

    #region Memory helpers

    /// <summary>
    /// Returns a reference, so callers can assign and compound-assign (as SteerToHeading does with
    /// +=) straight into native memory. The offset is in bytes and nothing checks bounds.
    /// </summary>
    private static ref double DoubleAt(void* block, int offset) => ref *(double*)((byte*)block + offset);

    private static ref int IntAt(void* block, int offset) => ref *(int*)((byte*)block + offset);

    private static ref byte ByteAt(void* block, int offset) => ref *((byte*)block + offset);

    /// <summary>
    /// Counts the bytes before the first zero, so the input must be terminated.
    /// </summary>
    private static int CStringLength(sbyte* s)
    {
        sbyte* end = s;
        while (*end != 0)
            end++;
        return (int)(end - s);
    }

    /// <summary>
    /// Exact, case-sensitive comparison that returns true only when both strings end together. For
    /// example, "AB" against "ABC" differs at the third byte (0 against 'C') and returns false.
    /// </summary>
    private static bool CStringEquals(sbyte* first, sbyte* second)
    {
        while (*first == *second)
        {
            if (*first == 0)
                return true;
            first++;
            second++;
        }
        return false;
    }

    /// <summary>
    /// Copies up to and including the terminator without a destination bound, so the caller must
    /// make sure the target field is large enough.
    /// </summary>
    private static void CopyCString(sbyte* destination, sbyte* source)
    {
        sbyte c;
        do
        {
            c = *source++;
            *destination++ = c;
        } while (c != 0);
    }

    /// <summary>
    /// Open interval of width 20 with no wraparound. With reference 50, values 40 and 60 fail while
    /// 40.5 passes, and with reference 175 a value of -178 fails even though the two are close
    /// across the antimeridian.
    /// </summary>
    private static bool IsWithinTenDegrees(double value, double reference)
    {
        return value > reference - 10d && value < reference + 10d;
    }

    #endregion

    #region Flight control

    /// <summary>
    /// Turns a heading request into a target bank, then runs the bank, heading or ground-steering
    /// routines depending on taxi mode and whether the aircraft is on the ground.
    /// </summary>
    internal static void SteerToHeading(Autopilot* ap, double newheading)
    {
        // Positive diff means a turn toward higher headings, and it is bounded to (-180, 180] by
        // headingdiff.
        double diff = headingdiff(newheading, DoubleAt(ap, Heading));
        double bank = diff;
        // The error is integrated only while it is smaller than maxbank, and dividing by timeacc
        // keeps the sum from growing faster at higher simulation rates. For example, if maxbank
        // were 25, an error of 40 would leave HeadingErrorSum unchanged.
        if (diff > -maxbank && diff < maxbank)
            DoubleAt(ap, HeadingErrorSum) += diff / timeacc;
        // Clamps to ±maxbank. With a maxbank of 25 and a diff of 40, bank becomes 25, and a
        // BankFactor of 0.5 would then give 12.5.
        if (diff > maxbank)
            bank = maxbank;
        if (bank < -maxbank)
            bank = -maxbank;
        if (DoubleAt(ap, BankFactor) < 1d)
            bank = DoubleAt(ap, BankFactor) * bank;
        // On the ground below a ground speed of 10 the aircraft is kept wings-level whatever the
        // heading error.
        if (ByteAt(ap, OnGround) != 0 && DoubleAt(ap, GroundSpeed) < 10d)
            DoubleAt(ap, TargetBank) = 0d;
        else
            DoubleAt(ap, TargetBank) = bank;
        // Records the error and the simtime it was taken at, so other routines can see how recent
        // the heading data is.
        DoubleAt(ap, HeadingDifference) = diff;
        DoubleAt(ap, HeadingUpdateTime) = simtime;
        // UpdateBankControl runs only outside taxi mode, and heading control only when the
        // aircraft is also airborne; every other combination goes to UpdateGroundSteering.
        if (ByteAt(ap, TaxiMode) == 0)
            UpdateBankControl(ap);
        if (ByteAt(ap, TaxiMode) == 0 && ByteAt(ap, OnGround) == 0)
            UpdateHeadingControl(ap);
        else
            UpdateGroundSteering(ap, newheading);
    }

    /// <summary>
    /// Sets the target bank and reports whether the current bank was already within 0.1 of it.
    /// </summary>
    internal static bool SetBankAngle(Autopilot* ap, double bankangle, double power)
    {
        DoubleAt(ap, TargetBank) = bankangle;
        // The error is taken before UpdateBankControl runs, so the result describes the state at
        // the moment of the call.
        double error = bankangle - DoubleAt(ap, CurrentBank);
        UpdateBankControl(ap);
        return error > -0.1 && error < 0.1;
    }

    /// <summary>
    /// Steers toward the heading and returns true without checking whether the heading has been
    /// reached.
    /// </summary>
    internal static bool SetHeading(Autopilot* ap, double newheading, double power)
    {
        SteerToHeading(ap, newheading);
        return true;
    }

    /// <summary>
    /// Pitch counterpart of SetBankAngle, with the same 0.1 tolerance measured before
    /// UpdatePitchControl runs.
    /// </summary>
    internal static bool SetPitchAngle(Autopilot* ap, double pitchangle, double power)
    {
        DoubleAt(ap, TargetPitch) = pitchangle;
        double error = pitchangle - DoubleAt(ap, CurrentPitch);
        UpdatePitchControl(ap);
        return error > -0.1 && error < 0.1;
    }

    /// <summary>
    /// Picks air or ground speed control from the OnGround flag and passes speedmode on. The return
    /// value is false on every path.
    /// </summary>
    internal static bool SetSpeed(Autopilot* ap, double newspeed, int speedmode)
    {
        if (ByteAt(ap, OnGround) == 0)
            UpdateAirSpeedControl(ap, speedmode);
        else
            UpdateGroundSpeedControl(ap, speedmode);
        return false;
    }

    #endregion

    #region Simulator events

    /// <summary>
    /// Sends client event 15 with the course truncated to an unsigned integer, so 271.9 becomes
    /// 271. Like every sender here, it targets object 0 with group 1 and flag 16 and does nothing
    /// without a connection.
    /// </summary>
    internal static void TransmitCourseEvent(Autopilot* ap, double course)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 15u, (uint)course, 1u, 16u);
    }

    /// <summary>
    /// Sends data 10000 on client events 35 and 36, one after the other.
    /// </summary>
    internal static void SetEngineAxesHigh(Autopilot* ap, double power)
    {
        if (hSimConnect != null)
        {
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 35u, 10000u, 1u, 16u);
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 36u, 10000u, 1u, 16u);
        }
    }

    /// <summary>
    /// The data value 4294950913 has the same bits as the signed int -16383 and is sent on the same
    /// two events as SetEngineAxesHigh.
    /// </summary>
    internal static void SetEngineAxesLow(Autopilot* ap)
    {
        if (hSimConnect != null)
        {
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 35u, 4294950913u, 1u, 16u);
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 36u, 4294950913u, 1u, 16u);
        }
    }

    /// <summary>
    /// Sends client event 16 with data 1. The single-event senders below differ only in the event
    /// number.
    /// </summary>
    internal static void TransmitEvent16(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 16u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent37(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 37u, 1u, 1u, 16u);
    }

    internal static void ChangeView(Autopilot* ap, int view)
    {
    }

    internal static void TransmitEvent47(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 47u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent46(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 46u, 1u, 1u, 16u);
    }

    /// <summary>
    /// Sends event 48 with data 1, while TransmitEvent48Off sends the same event with data 0.
    /// </summary>
    internal static void TransmitEvent48On(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 48u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent48Off(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 48u, 0u, 1u, 16u);
    }

    internal static void TransmitEvent17(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 17u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent18(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 18u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent19(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 19u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent20(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 20u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent21(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 21u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent23(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 23u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent22(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 22u, 1u, 1u, 16u);
    }

    /// <summary>
    /// Scales val by 4095 before sending on event 24, so val 2 sends 8190.
    /// </summary>
    internal static void SetFlapsPosition(Autopilot* ap, int val)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 24u, (uint)(val * 4095), 1u, 16u);
    }

    internal static void TransmitEvent26(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 26u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent25(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 25u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent28(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 28u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent27(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 27u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent29(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 29u, 1u, 1u, 16u);
    }

    /// <summary>
    /// Sends event 29 with data 1, the same event and data as TransmitEvent29.
    /// </summary>
    internal static void TransmitEvent29Alternate(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 29u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent30(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 30u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent31(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 31u, 1u, 1u, 16u);
    }

    /// <summary>
    /// Event 39 is sent only when SwitchState reads exactly 0.0, and SwitchOffIfOn sends the same
    /// event only at exactly 1.0. Any other reading sends nothing, so the state must be current
    /// before calling.
    /// </summary>
    internal static void SwitchOnIfOff(Autopilot* ap)
    {
        if (hSimConnect != null && DoubleAt(ap, SwitchState) == 0d)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 39u, 1u, 1u, 16u);
    }

    internal static void SwitchOffIfOn(Autopilot* ap)
    {
        if (hSimConnect != null && DoubleAt(ap, SwitchState) == 1d)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 39u, 1u, 1u, 16u);
    }

    /// <summary>
    /// Sends event 38 with data 1, while TransmitEvent38Off sends data 0.
    /// </summary>
    internal static void TransmitEvent38On(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 38u, 1u, 1u, 16u);
    }

    internal static void TransmitEvent38Off(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 38u, 0u, 1u, 16u);
    }

    /// <summary>
    /// Steps the simulation rate toward val with repeated increase (44) or decrease (45) events,
    /// assuming each one doubles or halves the rate. Starting at 1 with val 3, the loop sends two
    /// increases, counts 1, 2, 4 and stops above the target.
    /// </summary>
    internal static void SetSimRate(Autopilot* ap, double val)
    {
        int result = 0;
        int steps = 0;
        // Works on a local copy of timeacc; the loop never rereads the simulator's rate, so the
        // count is an estimate built from the events sent.
        double rate = timeacc;
        if (rate == val)
            return;
        if (val > rate)
        {
            // At most 32 successful steps are taken in either direction.
            while (val > rate && steps < 32)
            {
                // Without a connection result stays 0, so the loop still counts steps and sleeps
                // although nothing is sent.
                if (hSimConnect != null)
                    result = SimConnect_TransmitClientEvent(hSimConnect, 0u, 44u, 1u, 1u, 16u);
                // A nonzero HRESULT counts no step and leaves the rate unchanged, so the same
                // event is tried again after the pause.
                if (result == 0)
                {
                    steps = steps + 1;
                    rate = rate * 2d;
                }
                // Pauses 500 ms on every pass, including failed ones, so the simulator can apply
                // each change before the next.
                Sleep(500u);
            }
        }
        else if (val < rate)
        {
            while (val < rate && steps < 32)
            {
                if (hSimConnect != null)
                    result = SimConnect_TransmitClientEvent(hSimConnect, 0u, 45u, 1u, 1u, 16u);
                if (result == 0)
                {
                    steps = steps + 1;
                    rate = rate * 0.5;
                }
                Sleep(500u);
            }
        }
    }

    internal static void IncreaseSimRate(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 44u, 1u, 1u, 16u);
    }

    internal static void DecreaseSimRate(Autopilot* ap)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 45u, 1u, 1u, 16u);
    }

    /// <summary>
    /// Scales val by AxisLimit, truncates it to int and then reinterprets it as unsigned, so
    /// negative values are sent with their two's-complement bits.
    /// </summary>
    internal static void TransmitAxisEvent33(Autopilot* ap, double val)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, 33u, (uint)(int)(val * AxisLimit), 1u, 16u);
    }

    #endregion

    #region Strings and dialogs

    /// <summary>
    /// Empties a native string laid out with the characters or a heap pointer at offset 0, the
    /// length at 16 and the capacity at 20. A capacity of 16 or more means offset 0 holds a heap
    /// pointer, which is freed, and afterwards the string is an empty inline buffer of capacity 15.
    /// </summary>
    internal static void StringTidy(std.String* str)
    {
        if (*(uint*)((byte*)str + 20) >= 16u)
            delete(*(void**)str);
        *(int*)((byte*)str + 20) = 15;
        *(int*)((byte*)str + 16) = 0;
        *(sbyte*)str = 0;
    }

    /// <summary>
    /// Rounds the address up to a multiple of 4. For example, 0x1002 becomes 0x1004 and 0x1004
    /// stays as it is.
    /// </summary>
    internal static ushort* DWORD_ALIGN(ushort* lpIn)
    {
        return (ushort*)(((long)lpIn + 3) & ~3L);
    }

    /// <summary>
    /// Returns the first address at or after lpIn that is 2 more than a multiple of 4. For example,
    /// 0x1004 maps through 0x1002 → 0x1004 to 0x1006, and 0x1006 stays 0x1006.
    /// </summary>
    internal static ushort* NON_DWORD_ALIGN(ushort* lpIn)
    {
        return (ushort*)((byte*)DWORD_ALIGN((ushort*)((byte*)lpIn - 2)) + 2);
    }

    /// <summary>
    /// Writes a Win32 in-memory dialog header (style, extended style 0, control count, position and
    /// size: 18 bytes), then empty menu and class entries, the wide title and, if requested, the
    /// font. Returns the address just past it, where the first control goes.
    /// </summary>
    internal static ushort* InitDialog(void* lpv, sbyte* title, uint style, ushort ctrlno, sbyte* fontname, ushort fontsize, short x, short y, short cx, short cy)
    {
        byte* template = (byte*)lpv;
        *(uint*)template = style;
        *(int*)(template + 4) = 0;
        *(ushort*)(template + 8) = ctrlno;
        *(short*)(template + 10) = x;
        *(short*)(template + 12) = y;
        *(short*)(template + 14) = cx;
        *(short*)(template + 16) = cy;
        // A zero menu word and a zero class word select no menu and the default dialog class.
        ushort* p = (ushort*)(template + 18);
        *p++ = 0;
        *p++ = 0;
        // Queries the wide length of the title, which includes the terminator because the input
        // length is -1.
        int length = MultiByteToWideChar(0u, 0u, title, -1, (char*)p, 0);
        // Advances by the number of UTF-16 units actually written, terminator included, so p ends
        // just past the title.
        p += MultiByteToWideChar(0u, 0u, title, -1, (char*)p, length);
        // Bit 64 is DS_SETFONT, which adds a point size and a font name to the header; without it
        // no font data is written.
        if ((style & 64u) != 0u)
        {
            *p++ = fontsize;
            length = MultiByteToWideChar(0u, 0u, fontname, -1, (char*)p, 0);
            p += MultiByteToWideChar(0u, 0u, fontname, -1, (char*)p, length);
        }
        return p;
    }

    /// <summary>
    /// Appends one control item to a template started by InitDialog and returns the address where
    /// the next control can be appended.
    /// </summary>
    internal static ushort* CreateDlgControl(ushort* lpw, ushort ctrlclass, ushort id, sbyte* caption, uint style, short x, short y, short cx, short cy)
    {
        // Each control item must start on a 4-byte boundary, so the write position is first
        // rounded up.
        byte* item = (byte*)DWORD_ALIGN(lpw);
        *(uint*)item = style;
        *(int*)(item + 4) = 0;
        *(short*)(item + 8) = x;
        *(short*)(item + 10) = y;
        *(short*)(item + 12) = cx;
        *(short*)(item + 14) = cy;
        *(ushort*)(item + 16) = id;
        // 0xFFFF marks the following word as a predefined class atom instead of a class name
        // string.
        ushort* p = (ushort*)(item + 18);
        *p++ = 0xFFFF;
        *p++ = ctrlclass;
        int length = MultiByteToWideChar(0u, 0u, caption, -1, (char*)p, 0);
        // Moving the end of the caption to an address of the form 4n + 2 means that once the zero
        // creation-data word is written after it, the returned pointer is on a 4-byte boundary
        // again.
        p = NON_DWORD_ALIGN(p + MultiByteToWideChar(0u, 0u, caption, -1, (char*)p, length));
        *p++ = 0;
        return p;
    }

    /// <summary>
    /// Forwards to the ANSI MessageBoxA.
    /// </summary>
    internal static int MessageBox(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
    {
        return MessageBoxA(hWnd, lpText, lpCaption, uType);
    }

    internal static tm* localtime(long* _Time)
    {
        return _localtime64(_Time);
    }

    internal static long time(long* _Time)
    {
        return _time64(_Time);
    }

    /// <summary>
    /// Removes leading spaces and tabs and trailing spaces, tabs and newlines in place. Leading
    /// newlines are kept.
    /// </summary>
    internal static void trim(sbyte* s)
    {
        uint leading = 0u;
        // Counts the leading spaces and tabs. On an all-blank string this stops at the terminator.
        while (s[leading] == ' ' || s[leading] == '\t')
            leading++;
        if (leading > 0u)
        {
            uint i = 0u;
            // The length is recomputed on every pass as the string shrinks. With "  ab" (leading
            // 2), three passes copy 'a', 'b' and the terminator, the fourth test sees length 2 and
            // stops, and the result is "ab".
            while (i < (uint)CStringLength(s))
            {
                s[i] = s[i + leading];
                i++;
            }
            s[i] = 0;
        }
        // An empty string gives end = -1 and is left unchanged.
        int length = CStringLength(s);
        int end = length - 1;
        while (end >= 0 && (s[end] == ' ' || s[end] == '\t' || s[end] == '\n'))
            end--;
        if (end < length - 1)
            s[end + 1] = 0;
    }

    /// <summary>
    /// Wraps the sum into range only once: 350 + 20 gives 10 and 10 - 30 gives 340. A result of
    /// exactly 360 stays 360, and a step larger than 360 can still leave the result out of range.
    /// </summary>
    internal static double AddHeading(double heading, double deltaheading)
    {
        double result = heading + deltaheading;
        if (result < 0d)
            result = result + 360d;
        if (result > 360d)
            result = result - 360d;
        return result;
    }

    /// <summary>
    /// Converts only ASCII a–z in place and returns the original start pointer, so calls can be
    /// nested.
    /// </summary>
    internal static sbyte* uppercase(sbyte* s)
    {
        sbyte* start = s;
        while (*s != 0)
        {
            if (*s >= 'a' && *s <= 'z')
                *s = (sbyte)(*s - 32);
            s++;
        }
        return start;
    }

    /// <summary>
    /// Rounds to the nearer integer, with ties going toward positive infinity: 2.5 gives 3 and -2.5
    /// gives -2.
    /// </summary>
    internal static int Round(double value)
    {
        int lower = (int)Math.Floor(value);
        int upper = lower + 1;
        return value - lower < upper - value ? lower : upper;
    }

    /// <summary>
    /// Marks the speech engine free whenever a speak operation completes, whether it finished,
    /// failed or was cancelled.
    /// </summary>
    internal static void speechSynth_SpeakCompleted(object sender, SpeakCompletedEventArgs e)
    {
        speechenginefree = true;
    }

    /// <summary>
    /// Returns the signed turn from refheading to newheading in the range (-180, 180]. With new 10
    /// and ref 350: 360 - 340 = 20. With new 350 and ref 10: 700, minus 360 gives 340, minus 360
    /// again gives -20. Equal headings give 360, which returns 0.
    /// </summary>
    internal static double headingdiff(double newheading, double refheading)
    {
        double diff = 360d - (refheading - newheading);
        if (diff == 360d)
            return 0d;
        if (diff < 0d)
            diff = diff + 360d;
        if (diff > 360d)
            diff = diff - 360d;
        if (diff > 180d && diff < 360d)
            diff = diff - 360d;
        return diff;
    }

    #endregion

    #region Application state

    /// <summary>
    /// Clears the accumulated error sums kept in app so the control loops restart without stored
    /// integral terms. It also zeroes two more doubles at raw offsets.
    /// </summary>
    internal static void init_errors()
    {
        DoubleAt(app, GroundSpeedErrorSum) = 0d;
        DoubleAt(app, 59007272) = 0d;
        DoubleAt(app, HeadingErrorSum) = 0d;
        DoubleAt(app, AirSpeedErrorSum) = 0d;
        DoubleAt(app, 59007504) = 0d;
        DoubleAt(app, BankErrorSum) = 0d;
        DoubleAt(app, PitchErrorSum) = 0d;
        DoubleAt(app, SteeringErrorSum) = 0d;
    }

    /// <summary>
    /// Reports whether any of the 640 aircraft records has a name exactly equal to which.
    /// </summary>
    internal static bool ac_defined(sbyte* which)
    {
        bool found = false;
        byte* aircraft = (byte*)aircrafts + AircraftName;
        // Every record is checked without stopping at the first match, so the cost is fixed and
        // duplicate names give the same result as one.
        for (uint i = AircraftCount; i > 0u; i--)
        {
            if (CStringEquals((sbyte*)aircraft, which))
                found = true;
            aircraft += AircraftSize;
        }
        return found;
    }

    /// <summary>
    /// Rereads the main menu and sets which items are enabled and checked from the current window
    /// handles and flight-plan and recording flags. It must be called again after any of those
    /// change.
    /// </summary>
    internal static void HandleMenus(HWND__* hwnd)
    {
        hMenu = GetMenu(hwnd);
        // 0 enables an item and 3 (MF_GRAYED | MF_DISABLED) greys it out.
        EnableMenuItem(hMenu, 32794u, hApWindow != null ? 0u : 3u);
        EnableMenuItem(hMenu, 32777u, hApWindow != null && !fp_running ? 0u : 3u);
        EnableMenuItem(hMenu, 40001u, hApWindow != null && !fp_running ? 0u : 3u);
        EnableMenuItem(hMenu, 32778u, hApWindow != null && !fp_running ? 0u : 3u);
        EnableMenuItem(hMenu, 32779u, hApWindow != null && fp_imported ? 0u : 3u);
        EnableMenuItem(hMenu, 32780u, hApWindow != null && (fp_loaded || fp_saved) ? 0u : 3u);
        EnableMenuItem(hMenu, 32787u, hApWindow != null && hEfisWindow != null ? 0u : 3u);
        EnableMenuItem(hMenu, 32788u, hApWindow != null && hEfisWindow != null ? 0u : 3u);
        EnableMenuItem(hMenu, 32791u, hApWindow != null ? 0u : 3u);
        EnableMenuItem(hMenu, 32792u, hApWindow != null ? 0u : 3u);
        EnableMenuItem(hMenu, 32789u, hApWindow != null ? 0u : 3u);
        EnableMenuItem(hMenu, 32793u, hApWindow != null && hEfisWindow != null ? 0u : 3u);
        EnableMenuItem(hMenu, 32781u, fp_loaded && !fp_running ? 0u : 3u);
        EnableMenuItem(hMenu, 32784u, fp_running ? 0u : 3u);
        EnableMenuItem(hMenu, 32785u, fp_running ? 0u : 3u);
        EnableMenuItem(hMenu, 32783u, fp_running ? 0u : 3u);
        EnableMenuItem(hMenu, 32782u, fp_running ? 0u : 3u);
        EnableMenuItem(hMenu, 32800u, recording ? 0u : 3u);
        EnableMenuItem(hMenu, 32799u, !recording ? 0u : 3u);
        // 8 is MF_CHECKED. Item 32783 is both enabled by fp_running and checked by fp_paused.
        CheckMenuItem(hMenu, 32786u, display_latlon ? 8u : 0u);
        CheckMenuItem(hMenu, 32783u, fp_paused ? 8u : 0u);
        CheckMenuItem(hMenu, 32785u, fp_userinput ? 8u : 0u);
    }

    /// <summary>
    /// Window procedure for the main window. It handles destruction, swallows paint and command
    /// messages, and maps hotkey ids to window focus changes and map panning.
    /// </summary>
    internal static int WndProc(HWND__* hWnd, uint message, uint wParam, int lParam)
    {
        switch (message)
        {
            // WM_DESTROY: module_deinit runs first, then the EFIS and autopilot windows are
            // destroyed, and only then is the quit message posted.
            case 2u:
                module_deinit();
                if (hEfisWindow != null)
                    DestroyWindow(hEfisWindow);
                if (hApWindow != null)
                    DestroyWindow(hApWindow);
                PostQuitMessage(0);
                return 0;
            // WM_PAINT and WM_COMMAND both return 0 without any further handling.
            case 15u:
            case 273u:
                return 0;
            // WM_HOTKEY leaves the switch, and wParam carries the id given to RegisterHotKey.
            case 786u:
                break;
            default:
                return DefWindowProcA(hWnd, message, wParam, lParam);
        }

        // Ids 5, 6 and 7 bring the simulator, autopilot and EFIS windows to the foreground when
        // their handles exist.
        if (wParam == 5u)
        {
            if (hFSimWindow != null)
                SetForegroundWindow(hFSimWindow);
        }
        else if (wParam == 6u)
        {
            if (hApWindow != null)
                SetForegroundWindow(hApWindow);
        }
        else if (wParam == 7u)
        {
            if (hEfisWindow != null)
                SetForegroundWindow(hEfisWindow);
        }
        else if (wParam == 1u)
        {
            // Ids 1 to 4 move the map offset by 30 units along x or y, and only when mapmode is 0.
            if (mapmode == 0)
                useroffsx -= 30f;
        }
        else if (wParam == 2u)
        {
            if (mapmode == 0)
                useroffsx += 30f;
        }
        else if (wParam == 3u)
        {
            if (mapmode == 0)
                useroffsy -= 30f;
        }
        else if (wParam == 4u && mapmode == 0)
        {
            useroffsy += 30f;
        }
        return 0;
    }

    /// <summary>
    /// Sends BM_CLICK (245) to each listed button that reads as checked, so the dialog reacts as if
    /// the user had clicked it.
    /// </summary>
    internal static void ResetDialogButtons()
    {
        if (IsDlgButtonChecked(hApWindow, 40058) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40058), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40061) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40061), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40068) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40068), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40070) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40070), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40071) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40071), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40072) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40072), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40069) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40069), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40067) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40067), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40065) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40065), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40064) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40064), 245u, 0u, 0);
        // Button 40067 is tested a second time; the state is read again, so it is clicked again
        // only if the first click left it checked.
        if (IsDlgButtonChecked(hApWindow, 40067) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40067), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40097) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40097), 245u, 0u, 0);
        if (IsDlgButtonChecked(hApWindow, 40059) != 0u)
            SendMessageA(GetDlgItem(hApWindow, 40059), 245u, 0u, 0);
    }

    #endregion

    #region Nearby targets

    /// <summary>
    /// Appends every VOR within ten degrees of latitude and longitude of the aircraft to the target
    /// table, starting at slot cnt, and returns the new count.
    /// </summary>
    internal static int AddNearbyVors(int cnt)
    {
        for (int i = 0; i < vorindexmax; i++)
        {
            byte* navaid = (byte*)vor + i * NavaidSize;
            if (IsWithinTenDegrees(DoubleAt(navaid, NavaidLatitude), DoubleAt(app, Latitude) * DEG)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLongitude), DoubleAt(app, Longitude) * DEG))
            {
                // Slot cnt begins cnt × 456 bytes into app, so cnt 2 writes at byte 912.
                byte* target = (byte*)app + cnt * TargetSize;
                IntAt(target, EntryType) = 5;
                CopyCString((sbyte*)(target + EntryName), (sbyte*)navaid);
                CopyCString((sbyte*)(target + EntryIdent), (sbyte*)(navaid + NavaidIdent));
                DoubleAt(target, EntryLatitude) = DoubleAt(navaid, NavaidLatitude) * RAD;
                DoubleAt(target, EntryLongitude) = DoubleAt(navaid, NavaidLongitude) * RAD;
                DoubleAt(target, EntryFrequency) = DoubleAt(navaid, NavaidFrequency);
                DoubleAt(target, EntryGlideSlope) = 0d;
                DoubleAt(target, EntryElevation) = DoubleAt(navaid, NavaidElevation);
                DoubleAt(target, EntryCourse) = 0d;
                // VOR and NDB targets get a range of 600, which IsTargetInRange reads as 600 km.
                DoubleAt(target, EntryRange) = 600d;
                // Once cnt reaches MaxTargets it stops growing, so each further match is written
                // into the same slot at index cnt.
                if (cnt < MaxTargets)
                    cnt = cnt + 1;
            }
        }
        return cnt;
    }

    /// <summary>
    /// Same scan as AddNearbyVors over the ndb table, tagging entries with type 9.
    /// </summary>
    internal static int AddNearbyNdbs(int cnt)
    {
        for (int i = 0; i < ndbindexmax; i++)
        {
            byte* navaid = (byte*)ndb + i * NavaidSize;
            if (IsWithinTenDegrees(DoubleAt(navaid, NavaidLatitude), DoubleAt(app, Latitude) * DEG)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLongitude), DoubleAt(app, Longitude) * DEG))
            {
                byte* target = (byte*)app + cnt * TargetSize;
                IntAt(target, EntryType) = 9;
                CopyCString((sbyte*)(target + EntryName), (sbyte*)navaid);
                CopyCString((sbyte*)(target + EntryIdent), (sbyte*)(navaid + NavaidIdent));
                DoubleAt(target, EntryLatitude) = DoubleAt(navaid, NavaidLatitude) * RAD;
                DoubleAt(target, EntryLongitude) = DoubleAt(navaid, NavaidLongitude) * RAD;
                DoubleAt(target, EntryFrequency) = DoubleAt(navaid, NavaidFrequency);
                DoubleAt(target, EntryGlideSlope) = 0d;
                DoubleAt(target, EntryElevation) = DoubleAt(navaid, NavaidElevation);
                DoubleAt(target, EntryCourse) = 0d;
                DoubleAt(target, EntryRange) = 600d;
                if (cnt < MaxTargets)
                    cnt = cnt + 1;
            }
        }
        return cnt;
    }

    /// <summary>
    /// Runway entries get a glide slope of 3, elevation 0, the runway heading as course and a range
    /// of 100. Type 14 is chosen when a frequency is present and 15 otherwise.
    /// </summary>
    internal static int AddNearbyRunways(int cnt)
    {
        for (int i = 0; i < rwindexmax; i++)
        {
            byte* runway = (byte*)rw + i * NavaidSize;
            if (IsWithinTenDegrees(DoubleAt(runway, NavaidLatitude), DoubleAt(app, Latitude) * DEG)
                && IsWithinTenDegrees(DoubleAt(runway, NavaidLongitude), DoubleAt(app, Longitude) * DEG))
            {
                byte* target = (byte*)app + cnt * TargetSize;
                CopyCString((sbyte*)(target + EntryName), (sbyte*)runway);
                CopyCString((sbyte*)(target + EntryIdent), (sbyte*)(runway + NavaidIdent));
                DoubleAt(target, EntryLatitude) = DoubleAt(runway, NavaidLatitude) * RAD;
                DoubleAt(target, EntryLongitude) = DoubleAt(runway, NavaidLongitude) * RAD;
                DoubleAt(target, EntryFrequency) = DoubleAt(runway, NavaidFrequency);
                DoubleAt(target, EntryGlideSlope) = 3d;
                DoubleAt(target, EntryElevation) = 0d;
                DoubleAt(target, EntryCourse) = DoubleAt(runway, RunwayHeading);
                DoubleAt(target, EntryRange) = 100d;
                if (DoubleAt(runway, NavaidFrequency) > 0d)
                    IntAt(target, EntryType) = 14;
                else
                    IntAt(target, EntryType) = 15;
                if (cnt < MaxTargets)
                    cnt = cnt + 1;
            }
        }
        return cnt;
    }

    /// <summary>
    /// Airport entries get type 13, frequency 0 and range 500. Glide slope and course are not
    /// written, so they keep whatever the slot held.
    /// </summary>
    internal static int AddNearbyAirports(int cnt)
    {
        for (int i = 0; i < airportindexmax; i++)
        {
            byte* airport = (byte*)icao + i * AirportSize;
            if (IsWithinTenDegrees(DoubleAt(airport, AirportLatitude), DoubleAt(app, Latitude) * DEG)
                && IsWithinTenDegrees(DoubleAt(airport, AirportLongitude), DoubleAt(app, Longitude) * DEG))
            {
                byte* target = (byte*)app + cnt * TargetSize;
                CopyCString((sbyte*)(target + EntryName), (sbyte*)airport);
                CopyCString((sbyte*)(target + EntryIdent), (sbyte*)(airport + AirportIdent));
                IntAt(target, EntryType) = 13;
                DoubleAt(target, EntryLatitude) = DoubleAt(airport, AirportLatitude) * RAD;
                DoubleAt(target, EntryLongitude) = DoubleAt(airport, AirportLongitude) * RAD;
                DoubleAt(target, EntryFrequency) = 0d;
                DoubleAt(target, EntryRange) = 500d;
                DoubleAt(target, EntryElevation) = DoubleAt(airport, AirportElevation);
                if (cnt < MaxTargets)
                    cnt = cnt + 1;
            }
        }
        return cnt;
    }

    /// <summary>
    /// A waypoint's name fills both the name and the ident, with type 12 and range 600. Elevation
    /// is not written.
    /// </summary>
    internal static int AddNearbyWaypoints(int cnt)
    {
        for (int i = 0; i < waypointindexmax; i++)
        {
            byte* waypoint = (byte*)wp + i * WaypointSize;
            if (IsWithinTenDegrees(DoubleAt(waypoint, WaypointLatitude), DoubleAt(app, Latitude) * DEG)
                && IsWithinTenDegrees(DoubleAt(waypoint, WaypointLongitude), DoubleAt(app, Longitude) * DEG))
            {
                byte* target = (byte*)app + cnt * TargetSize;
                CopyCString((sbyte*)(target + EntryName), (sbyte*)waypoint);
                CopyCString((sbyte*)(target + EntryIdent), (sbyte*)waypoint);
                IntAt(target, EntryType) = 12;
                DoubleAt(target, EntryLatitude) = DoubleAt(waypoint, WaypointLatitude) * RAD;
                DoubleAt(target, EntryLongitude) = DoubleAt(waypoint, WaypointLongitude) * RAD;
                DoubleAt(target, EntryFrequency) = 0d;
                DoubleAt(target, EntryRange) = 600d;
                if (cnt < MaxTargets)
                    cnt = cnt + 1;
            }
        }
        return cnt;
    }

    /// <summary>
    /// Fix entries use the name for both name and ident, with type 4 and a range of 300.
    /// </summary>
    internal static int AddNearbyFixes(int cnt)
    {
        for (int i = 0; i < fixindexmax; i++)
        {
            byte* navaid = (byte*)fix + i * NavaidSize;
            if (IsWithinTenDegrees(DoubleAt(navaid, NavaidLatitude), DoubleAt(app, Latitude) * DEG)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLongitude), DoubleAt(app, Longitude) * DEG))
            {
                byte* target = (byte*)app + cnt * TargetSize;
                CopyCString((sbyte*)(target + EntryName), (sbyte*)navaid);
                CopyCString((sbyte*)(target + EntryIdent), (sbyte*)navaid);
                IntAt(target, EntryType) = 4;
                DoubleAt(target, EntryLatitude) = DoubleAt(navaid, NavaidLatitude) * RAD;
                DoubleAt(target, EntryLongitude) = DoubleAt(navaid, NavaidLongitude) * RAD;
                DoubleAt(target, EntryFrequency) = 0d;
                DoubleAt(target, EntryRange) = 300d;
                DoubleAt(target, EntryElevation) = DoubleAt(navaid, NavaidElevation);
                if (cnt < MaxTargets)
                    cnt = cnt + 1;
            }
        }
        return cnt;
    }

    #endregion

    #region Tracking

    /// <summary>
    /// Takes the current heading and altitude as the selected values and clears the ILS approach
    /// and altitude-callout flags. AltitudeFeet × 0.3048 converts feet to metres, so 10,000 ft
    /// selects 3048 m.
    /// </summary>
    internal static void ResetToCurrentFlightState()
    {
        DoubleAt(app, 59007272) = 0d;
        DoubleAt(app, SelectedHeading) = DoubleAt(app, Heading);
        update_hdg_display();
        DoubleAt(app, SelectedAltitude) = DoubleAt(app, AltitudeFeet) * 0.3048;
        update_alt_display();
        ils_throttle_zero_set = false;
        ils_app_speed_set = false;
        ils_flare_set = false;
        ils_finals_set = false;
        ils_breaks_set = false;
        say1000 = false;
        say500 = false;
        say100 = false;
        say50 = false;
    }

    /// <summary>
    /// Drops fix records from the end of the table while their temporary flag is 1. The loop stops
    /// at index 1, so entry 0 stays even when it is marked temporary.
    /// </summary>
    internal static void RemoveTrailingTemporaryFixes()
    {
        int index = fixindexmax - 1;
        while (index > 0 && ByteAt(fix, index * NavaidSize + NavaidTemporary) == 1)
        {
            fixindexmax = fixindexmax - 1;
            index = index - 1;
        }
    }

    /// <summary>
    /// Clears tracking mode, target and step together with several raw-offset tracking fields.
    /// Temporary fixes are removed before ClearTrackingTargets runs, and use_trueheadings is
    /// restored from ouse_trueheadings.
    /// </summary>
    internal static void tracking_off()
    {
        trackingmode = 0;
        trackingtarget = 0;
        trackingtargets = 0;
        IntAt(app, 59007316) = 0;
        IntAt(app, 59007324) = 0;
        IntAt(app, 59007332) = 0;
        IntAt(app, 59007336) = 0;
        IntAt(app, 59007340) = 0;
        DoubleAt(app, 59005672) = 0d;
        beforetouchandgospeed = 0d;
        RemoveTrailingTemporaryFixes();
        ClearTrackingTargets();
        use_trueheadings = ouse_trueheadings;
        IntAt(app, 59007676) = 2;
        reachedaltitudeflag = false;
        ByteAt(app, 58466968) = 0;
        trackingstep = 0;
        say1000 = false;
        say500 = false;
        say100 = false;
        say50 = false;
    }

    /// <summary>
    /// Copies the aircraft position and the target at index into the two shared three-double slots,
    /// in longitude, latitude, altitude order. Every later call overwrites these slots, and the
    /// method returns the target's address.
    /// </summary>
    private static byte* StorePositions(int index)
    {
        DoubleAt(app, OwnPosition) = DoubleAt(app, Longitude);
        DoubleAt(app, OwnPosition + 8) = DoubleAt(app, Latitude);
        DoubleAt(app, OwnPosition + 16) = DoubleAt(app, Altitude);
        byte* target = (byte*)app + index * TargetSize;
        DoubleAt(app, OtherPosition) = DoubleAt(target, EntryLongitude);
        DoubleAt(app, OtherPosition + 8) = DoubleAt(target, EntryLatitude);
        DoubleAt(app, OtherPosition + 16) = DoubleAt(target, EntryAltitude);
        return target;
    }

    /// <summary>
    /// Types 1 and 2 are always in range, and types 4 and up are in range when closer than
    /// EntryRange × range_multiplier × 1000 metres. A VOR (range 600) at multiplier 1 must be under
    /// 600 km away, and type 3 or below 1 is never in range.
    /// </summary>
    internal static bool IsTargetInRange(int index)
    {
        byte* target = StorePositions(index);
        VECTOR3* own = (VECTOR3*)((byte*)app + OwnPosition);
        VECTOR3* other = (VECTOR3*)((byte*)app + OtherPosition);
        int type = IntAt(target, EntryType);
        if (type == 1 || type == 2)
            return true;
        if (type >= 4 && GreatCircleAngle(*own, *other) * EarthRadius < DoubleAt(target, EntryRange) * range_multiplier * 1000d)
            return true;
        return false;
    }

    /// <summary>
    /// True if any type 14 target among the first TargetCount entries has a name that contains
    /// airport as a substring, so the match is not an exact one.
    /// </summary>
    internal static bool AirportHasIlsRunway(sbyte* airport)
    {
        bool found = false;
        for (int i = 0; i < IntAt(app, TargetCount); i++)
        {
            byte* target = (byte*)app + i * TargetSize;
            if (IntAt(target, EntryType) == 14 && FindSubstring((sbyte*)(target + EntryName), airport) != null)
                found = true;
        }
        return found;
    }

    /// <summary>
    /// Returns 1 when every character is a digit and 0 at the first non-digit. An empty string
    /// returns 1.
    /// </summary>
    internal static int isnumeric(sbyte* str)
    {
        for (; *str != 0; str++)
        {
            if (isdigit(*str) == 0)
                return 0;
        }
        return 1;
    }

    /// <summary>
    /// Great-circle distance in metres to the target at index, computed through the shared position
    /// slots, which it overwrites.
    /// </summary>
    internal static double DistanceToTarget(int target)
    {
        StorePositions(target);
        VECTOR3* own = (VECTOR3*)((byte*)app + OwnPosition);
        VECTOR3* other = (VECTOR3*)((byte*)app + OtherPosition);
        return GreatCircleAngle(*own, *other) * EarthRadius;
    }

    /// <summary>
    /// Bearing from the aircraft to the target, computed by GreatCircleBearing from the same shared
    /// slots.
    /// </summary>
    internal static double BearingToTarget(int target)
    {
        StorePositions(target);
        VECTOR3* own = (VECTOR3*)((byte*)app + OwnPosition);
        VECTOR3* other = (VECTOR3*)((byte*)app + OtherPosition);
        return GreatCircleBearing(*own, *other);
    }

    /// <summary>
    /// Acts only when the byte at 59007637 is 1 and the int at 59007688 is 2. It then calls
    /// SetSpeed with mode 2 in taxi mode and mode 1 otherwise.
    /// </summary>
    internal static void process_speed()
    {
        if (ByteAt(app, 59007637) == 1)
        {
            if (IntAt(app, 59007688) == 2 && ByteAt(app, TaxiMode) != 0)
                SetSpeed(app, DoubleAt(app, TargetSpeed), 2);
            if (IntAt(app, 59007688) == 2 && ByteAt(app, TaxiMode) == 0)
                SetSpeed(app, DoubleAt(app, TargetSpeed), 1);
        }
    }

    #endregion

    #region Database lookups

    /// <summary>
    /// Returns the longitude of the last airport whose name matches exactly, in database units, or
    /// 0 when none matches, which looks the same as a real zero.
    /// </summary>
    internal static double getAptLonFromTargetindex(sbyte* name)
    {
        double result = 0d;
        for (int i = 0; i < airportindexmax; i++)
        {
            byte* airport = (byte*)icao + i * AirportSize;
            if (CStringEquals((sbyte*)airport, name))
                result = DoubleAt(airport, AirportLongitude);
        }
        return result;
    }

    /// <summary>
    /// Searches VORs, then NDBs, then waypoints for an exact name match within ten degrees of the
    /// previous position. A later match overwrites an earlier one, so a waypoint wins over an NDB
    /// and an NDB over a VOR. Returns -1 when nothing matches.
    /// </summary>
    internal static double getLonFromTargetindex(sbyte* name, double lastlat, double lastlon)
    {
        double result = -1d;
        for (int i = 0; i < vorindexmax; i++)
        {
            byte* navaid = (byte*)vor + i * NavaidSize;
            if (CStringEquals((sbyte*)navaid, name)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLatitude), DEG * lastlat)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLongitude), DEG * lastlon))
                result = DoubleAt(navaid, NavaidLongitude);
        }
        for (int i = 0; i < ndbindexmax; i++)
        {
            byte* navaid = (byte*)ndb + i * NavaidSize;
            if (CStringEquals((sbyte*)navaid, name)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLatitude), DEG * lastlat)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLongitude), DEG * lastlon))
                result = DoubleAt(navaid, NavaidLongitude);
        }
        for (int i = 0; i < waypointindexmax; i++)
        {
            byte* waypoint = (byte*)wp + i * WaypointSize;
            if (CStringEquals((sbyte*)waypoint, name)
                && IsWithinTenDegrees(DoubleAt(waypoint, WaypointLatitude), DEG * lastlat)
                && IsWithinTenDegrees(DoubleAt(waypoint, WaypointLongitude), DEG * lastlon))
                result = DoubleAt(waypoint, WaypointLongitude);
        }
        return result;
    }

    /// <summary>
    /// Latitude counterpart of getAptLonFromTargetindex: the last exact match wins and 0 means
    /// none.
    /// </summary>
    internal static double getAptLatFromTargetindex(sbyte* name)
    {
        double result = 0d;
        for (int i = 0; i < airportindexmax; i++)
        {
            byte* airport = (byte*)icao + i * AirportSize;
            if (CStringEquals((sbyte*)airport, name))
                result = DoubleAt(airport, AirportLatitude);
        }
        return result;
    }

    /// <summary>
    /// Latitude counterpart of getLonFromTargetindex with the same search order and box, but it
    /// returns 0 rather than -1 when nothing matches.
    /// </summary>
    internal static double getLatFromTargetindex(sbyte* name, double lastlat, double lastlon)
    {
        double result = 0d;
        for (int i = 0; i < vorindexmax; i++)
        {
            byte* navaid = (byte*)vor + i * NavaidSize;
            if (CStringEquals((sbyte*)navaid, name)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLongitude), DEG * lastlon)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLatitude), DEG * lastlat))
                result = DoubleAt(navaid, NavaidLatitude);
        }
        for (int i = 0; i < ndbindexmax; i++)
        {
            byte* navaid = (byte*)ndb + i * NavaidSize;
            if (CStringEquals((sbyte*)navaid, name)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLongitude), DEG * lastlon)
                && IsWithinTenDegrees(DoubleAt(navaid, NavaidLatitude), DEG * lastlat))
                result = DoubleAt(navaid, NavaidLatitude);
        }
        for (int i = 0; i < waypointindexmax; i++)
        {
            byte* waypoint = (byte*)wp + i * WaypointSize;
            if (CStringEquals((sbyte*)waypoint, name)
                && IsWithinTenDegrees(DoubleAt(waypoint, WaypointLongitude), DEG * lastlon)
                && IsWithinTenDegrees(DoubleAt(waypoint, WaypointLatitude), DEG * lastlat))
                result = DoubleAt(waypoint, WaypointLatitude);
        }
        return result;
    }

    /// <summary>
    /// Returns the elevation of the first exact name match, unlike the lat and lon lookups, which
    /// keep the last, or 0 when none matches.
    /// </summary>
    internal static double getairportelevation(sbyte* name)
    {
        for (int i = 0; i < airportindexmax; i++)
        {
            byte* airport = (byte*)icao + i * AirportSize;
            if (CStringEquals((sbyte*)airport, name))
                return DoubleAt(airport, AirportElevation);
        }
        return 0d;
    }

    #endregion

    #region Native value helpers

    /// <summary>
    /// Sets the string to the empty inline state (capacity 15, length 0) before handing the
    /// characters and their length to the three-argument StringAssign.
    /// </summary>
    internal static std.String* StringConstruct(std.String* str, sbyte* _Ptr)
    {
        *(int*)((byte*)str + 20) = 15;
        *(int*)((byte*)str + 16) = 0;
        *(sbyte*)str = 0;
        StringAssign(str, _Ptr, (uint)CStringLength(_Ptr));
        return str;
    }

    /// <summary>
    /// Moves _Right into str: a short string's inline bytes are copied, while a long one's heap
    /// pointer is taken over and cleared in _Right. Afterwards _Right is empty, and assigning a
    /// string to itself changes nothing.
    /// </summary>
    internal static std.String* StringAssign(std.String* str, std.String* _Right)
    {
        if (str != _Right)
        {
            StringTidy(str);
            // A capacity below 16 means the characters are inline, so length + 1 bytes (the
            // terminator included) are copied.
            if (*(uint*)((byte*)_Right + 20) < 16u)
            {
                memmove(str, _Right, (uint)(*(int*)((byte*)_Right + 16) + 1));
            }
            else
            {
                *(void**)str = *(void**)_Right;
                *(void**)_Right = null;
            }
            *(int*)((byte*)str + 16) = *(int*)((byte*)_Right + 16);
            *(int*)((byte*)str + 20) = *(int*)((byte*)_Right + 20);
            *(int*)((byte*)_Right + 20) = 15;
            *(int*)((byte*)_Right + 16) = 0;
            *(sbyte*)_Right = 0;
        }
        return str;
    }

    /// <summary>
    /// True when _Ptr points into the current characters, from the start up to but not including
    /// the terminator. A null pointer returns false.
    /// </summary>
    internal static bool StringInside(std.String* str, sbyte* _Ptr)
    {
        if (_Ptr == null)
            return false;
        // Uses the same capacity test as StringTidy to choose between the heap buffer and the
        // inline bytes.
        sbyte* data = *(uint*)((byte*)str + 20) >= 16u ? *(sbyte**)str : (sbyte*)str;
        return _Ptr >= data && data + *(int*)((byte*)str + 16) > _Ptr;
    }

    /// <summary>
    /// Zeroes all four fields, which LoadTextureFromFile reads as the whole image.
    /// </summary>
    internal static sf.IntRect* IntRectInit(sf.IntRect* rect)
    {
        *(int*)rect = 0;
        *(int*)((byte*)rect + 4) = 0;
        *(int*)((byte*)rect + 8) = 0;
        *(int*)((byte*)rect + 12) = 0;
        return rect;
    }

    /// <summary>
    /// Stores left, top, width and height in that order as four floats.
    /// </summary>
    internal static sf.FloatRect* FloatRectInit(sf.FloatRect* rect, float rectLeft, float rectTop, float rectWidth, float rectHeight)
    {
        *(float*)rect = rectLeft;
        *(float*)((byte*)rect + 4) = rectTop;
        *(float*)((byte*)rect + 8) = rectWidth;
        *(float*)((byte*)rect + 12) = rectHeight;
        return rect;
    }

    internal static sf.FloatRect* FloatRectInit(sf.FloatRect* rect)
    {
        *(float*)rect = 0f;
        *(float*)((byte*)rect + 4) = 0f;
        *(float*)((byte*)rect + 8) = 0f;
        *(float*)((byte*)rect + 12) = 0f;
        return rect;
    }

    /// <summary>
    /// Forwards to SetCurrentDirectoryA; the wrappers below likewise forward to the ANSI or C
    /// runtime entry points.
    /// </summary>
    internal static int SetCurrentDirectory(sbyte* lpPathName)
    {
        return SetCurrentDirectoryA(lpPathName);
    }

    internal static uint GetPrivateProfileString(sbyte* lpAppName, sbyte* lpKeyName, sbyte* lpDefault, sbyte* lpReturnedString, uint nSize, sbyte* lpFileName)
    {
        return GetPrivateProfileStringA(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
    }

    internal static uint GetCurrentDirectory(uint nBufferLength, sbyte* lpBuffer)
    {
        return GetCurrentDirectoryA(nBufferLength, lpBuffer);
    }

    internal static sbyte* strstr(sbyte* _Str, sbyte* _SubStr)
    {
        return FindSubstring(_Str, _SubStr);
    }

    internal static int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageA(hWnd, Msg, wParam, lParam);
    }

    #endregion
}
