/*
 * Places the aircraft in the shared state block, fills the target table from the loaded navigation
 * data and reads each record back through raw byte offsets. Each AddNearby method takes the index
 * where it starts writing and returns the new count, so the calls chain: one result is the next
 * start, and the test saves that start to find the group's first record. Other tests write records
 * by hand with SetTarget and check the distance, bearing and range methods on them, then the name
 * look-ups. Positions in the block are in radians, so degree values are multiplied by RAD.
 */
using System;
using Xunit;

/// <summary>
/// The nearby-target table, target geometry and the database look-ups, on the shipped navigation
/// data.
/// </summary>
public unsafe class NavigationTests : BlockTest
{
    private static void PlaceAircraft(double latitude, double longitude)
    {
        D(Offset.Latitude) = latitude * RAD;
        D(Offset.Longitude) = longitude * RAD;
    }

    /// <summary>
    /// Records lie TargetSize bytes apart from the start of the block, and each field is read at
    /// its byte offset inside record index.
    /// </summary>
    private static double Field(int index, int offset) => *(double*)(Target(index) + offset);
    private static int Type(int index) => *(int*)(Target(index) + Offset.EntryType);
    /// <summary>
    /// Name and Ident read zero-terminated text, so a record with no terminator would run into the
    /// next field.
    /// </summary>
    private static string Name(int index) => Text((sbyte*)(Target(index) + Offset.EntryName));
    private static string Ident(int index) => Text((sbyte*)(Target(index) + Offset.EntryIdent));

    [Fact]
    public void NearbyTablesFillTheTargetTable()
    {
        PlaceAircraft(47.45, -122.3);
        // Starting at 0, the returned 7 means records 0 to 6 hold VORs.
        int count = Module1.AddNearbyVors(0);
        Assert.Equal(7, count);
        Assert.Equal(("SEA", "SEATTLE", 5), (Name(0), Ident(0), Type(0)));
        // Latitude is stored in radians, while frequency and range below are compared as plain
        // numbers.
        Assert.Equal(47.4354 * RAD, Field(0, Offset.EntryLatitude), 12);
        Assert.Equal(116.8, Field(0, Offset.EntryFrequency));
        Assert.Equal(600d, Field(0, Offset.EntryRange));
        // The first NDB index is saved before count moves past the new records.
        int ndbs = count;
        count = Module1.AddNearbyNdbs(count);
        // NDBs get type 9, and exactly two are added.
        Assert.Equal((9, 2), (Type(ndbs), count - ndbs));
        int runways = count;
        count = Module1.AddNearbyRunways(count);
        // A runway record's name joins the airport and runway names; it carries course 163, glide
        // slope 3 and range 100.
        Assert.Equal(("KSEA16L", 14, 163d, 3d, 100d), (Name(runways), Type(runways), Field(runways, Offset.EntryCourse), Field(runways, Offset.EntryGlideSlope), Field(runways, Offset.EntryRange)));
        Assert.Equal(("KTIW17", 15), (Name(count - 1), Type(count - 1)));
        int airports = count;
        count = Module1.AddNearbyAirports(count);
        Assert.Equal(("KSEA", "SEATTLE-TACOMA INTL", 13, 433d, 500d), (Name(airports), Ident(airports), Type(airports), Field(airports, Offset.EntryElevation), Field(airports, Offset.EntryRange)));
        int waypoints = count;
        count = Module1.AddNearbyWaypoints(count);
        Assert.Equal(("SUMMA", "SUMMA", 12), (Name(waypoints), Ident(waypoints), Type(waypoints)));
        int fixes = count;
        count = Module1.AddNearbyFixes(count);
        // Fixes are type 4 with range 300, and two are added.
        Assert.Equal(("CHINS", "CHINS", 4, 300d, 2), (Name(fixes), Ident(fixes), Type(fixes), Field(fixes, Offset.EntryRange), count - fixes));
    }

    [Fact]
    public void NearbyTargetsStayInsideTheTenDegreeBoxAndTheTableLimit()
    {
        PlaceAircraft(0d, 0d);
        Assert.Equal(0, Module1.AddNearbyVors(0));
        // Moving about eleven degrees east leaves only these two VORs inside the box.
        PlaceAircraft(47.45, -111d);
        Assert.Equal(2, Module1.AddNearbyVors(0));
        Assert.Equal(("ELN", "YKM"), (Name(0), Name(1)));
        PlaceAircraft(47.45, -122.3);
        // Starting one below the limit, the count stops at 128000 even though seven VORs were
        // found near Seattle, and slot 128000 holds YKM.
        Assert.Equal(128000, Module1.AddNearbyVors(127999));
        Assert.Equal("YKM", Name(128000));
    }

    /// <summary>
    /// The coordinates are written as given, so callers pass radians.
    /// </summary>
    private static void SetTarget(int index, int type, double latitude, double longitude, double range)
    {
        *(int*)(Target(index) + Offset.EntryType) = type;
        *(double*)(Target(index) + Offset.EntryLatitude) = latitude;
        *(double*)(Target(index) + Offset.EntryLongitude) = longitude;
        *(double*)(Target(index) + Offset.EntryRange) = range;
    }

    [Fact]
    public void DistanceAndBearingFollowTheGreatCircle()
    {
        SetTarget(0, 5, 0.05, 0d, 600d);
        SetTarget(1, 5, 0d, 0.05, 600d);
        SetTarget(2, 5, -0.05, -0.05, 600d);
        SetTarget(3, 5, 0d, -0.05, 600d);
        // The aircraft is still at 0,0 in the zeroed block: 0.05 rad times 6.378e6 m gives 318900.
        Assert.Equal(318900d, Module1.DistanceToTarget(0), 3);
        Assert.Equal(0d, Module1.BearingToTarget(0), 9);
        Assert.Equal(90d, Module1.BearingToTarget(1), 9);
        // Equal south and west offsets give close to 225, not exactly, so the tolerance is 0.1.
        Assert.Equal(225d, Module1.BearingToTarget(2), 0.1);
        Assert.Equal(270d, Module1.BearingToTarget(3), 9);
        // Along a parallel the distance shrinks with the cosine of the latitude.
        PlaceAircraft(60d, 0d);
        // At 60 degrees cos is 0.5, so 0.01 rad of longitude spans 0.005 rad of arc, 31890 m.
        SetTarget(4, 5, 60d * RAD, 0.01, 600d);
        Assert.Equal(0.005 * 6.378e6, Module1.DistanceToTarget(4), 1d);
    }

    [Fact]
    public void RangeDependsOnTheTargetType()
    {
        // Types 1 and 2 are in range even with range 0 and a position one radian away.
        SetTarget(0, 1, 1d, 1d, 0d);
        SetTarget(1, 2, 1d, 1d, 0d);
        SetTarget(2, 3, 0d, 0d, 600d);
        SetTarget(3, 0, 0d, 0d, 600d);
        // The 318900 distance lies between ranges 300 and 600, so only the 600 record is in range
        // until the multiplier doubles 300.
        SetTarget(4, 5, 0.05, 0d, 600d);
        SetTarget(5, 5, 0.05, 0d, 300d);
        Assert.True(Module1.IsTargetInRange(0));
        Assert.True(Module1.IsTargetInRange(1));
        Assert.False(Module1.IsTargetInRange(2));
        Assert.False(Module1.IsTargetInRange(3));
        Assert.True(Module1.IsTargetInRange(4));
        Assert.False(Module1.IsTargetInRange(5));
        Module1.range_multiplier = 2d;
        Assert.True(Module1.IsTargetInRange(5));
    }

    [Fact]
    public void AirportHasIlsRunwayOnlyForRunwaysWithAFrequency()
    {
        PlaceAircraft(47.45, -122.3);
        // AirportHasIlsRunway reads the table size from TargetCount, so the runway count is stored
        // there first.
        I(Offset.TargetCount) = Module1.AddNearbyRunways(0);
        Assert.True(Module1.AirportHasIlsRunway(S("KSEA")));
        Assert.False(Module1.AirportHasIlsRunway(S("KTIW")));
        Assert.False(Module1.AirportHasIlsRunway(S("KPDX")));
    }

    [Fact]
    public void LookupsFindExactNamesNearTheLastPoint()
    {
        // Look-ups need the exact name: the prefix "KSE" and the unknown "KXXX" both give 0.
        Assert.Equal(47.4490, Module1.getAptLatFromTargetindex(S("KSEA")));
        Assert.Equal(-122.3093, Module1.getAptLonFromTargetindex(S("KSEA")));
        Assert.Equal(0d, Module1.getAptLatFromTargetindex(S("KSE")));
        Assert.Equal(0d, Module1.getAptLonFromTargetindex(S("KXXX")));
        Assert.Equal(608d, Module1.getairportelevation(S("KPAE")));
        Assert.Equal(0d, Module1.getairportelevation(S("KXXX")));
        double lat = 47d * RAD, lon = -122d * RAD;
        // These look-ups take a reference point in radians.
        Assert.Equal(-122.3097, Module1.getLonFromTargetindex(S("SEA"), lat, lon));
        Assert.Equal(47.4354, Module1.getLatFromTargetindex(S("SEA"), lat, lon));
        Assert.Equal(47.2681, Module1.getLatFromTargetindex(S("TIW"), lat, lon));
        Assert.Equal(-121.99, Module1.getLonFromTargetindex(S("SUMMA"), lat, lon));
        // From the point 0,0 the SEA look-up gives -1 instead of SEA's longitude.
        Assert.Equal(-1d, Module1.getLonFromTargetindex(S("SEA"), 0d, 0d));
        Assert.Equal(0d, Module1.getLatFromTargetindex(S("XYZ"), lat, lon));
        // Only the full aircraft name is found; a leading word alone is not.
        Assert.True(Module1.ac_defined(S("Boeing 737-800")));
        Assert.False(Module1.ac_defined(S("Boeing")));
    }
}
