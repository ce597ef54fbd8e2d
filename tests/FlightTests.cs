/*
 * Drives the steering, attitude, speed, tracking and reset code against the state block, first
 * with no simulator connection and then, in SimulatorTests, with a connection. There each
 * assertion lists the events the simulator received, as "event value" strings. Most expected
 * numbers follow from the controllers' gains: ControlGain 400 on the error and IntegralGain 10 on
 * the summed error.
 */
using Xunit;

/// <summary>
/// Steering, attitude, speed and tracking state kept in the block, with no simulator connection.
/// </summary>
public unsafe class FlightStateTests : BlockTest
{
    [Fact]
    public void SteerToHeadingSetsAClampedBankAndSumsSmallErrors()
    {
        Module1.maxbank = 25d;
        D(Offset.Heading) = 0d;
        // With heading 0, a request for 10 leaves a difference of 10. That value is also the first
        // sum and the target bank.
        Assert.True(Module1.SetHeading(Module1.app, 10d, 1d));
        Assert.Equal((10d, 10d, 10d), (D(Offset.TargetBank), D(Offset.HeadingDifference), D(Offset.HeadingErrorSum)));
        // A 90 degree difference asks for more than maxbank, so the bank is clamped to 25 and the
        // sum stays at 10. A 270 request is 90 the other way and clamps to -25.
        Module1.SteerToHeading(Module1.app, 90d);
        Assert.Equal((25d, 10d), (D(Offset.TargetBank), D(Offset.HeadingErrorSum)));
        Module1.SteerToHeading(Module1.app, 270d);
        Assert.Equal(-25d, D(Offset.TargetBank));
        // At sim rate 2, a difference of -10 adds -10 / 2 = -5, taking the sum from 10 to 5.
        Module1.timeacc = 2d;
        Module1.SteerToHeading(Module1.app, 350d);
        Assert.Equal((-10d, 5d), (D(Offset.TargetBank), D(Offset.HeadingErrorSum)));
        // Halving BankFactor turns a 20 degree difference into a 10 degree bank.
        D(Offset.BankFactor) = 0.5;
        Module1.SteerToHeading(Module1.app, 20d);
        Assert.Equal(10d, D(Offset.TargetBank));
        // On the ground at a ground speed of 5, the target bank is 0.
        B(Offset.OnGround) = 1;
        D(Offset.GroundSpeed) = 5d;
        Module1.SteerToHeading(Module1.app, 20d);
        Assert.Equal(0d, D(Offset.TargetBank));
        // init_errors clears the heading sum and the bank integral along with it.
        Module1.init_errors();
        Assert.Equal((0d, 0d), (D(Offset.HeadingErrorSum), D(Offset.BankErrorSum)));
    }

    [Fact]
    public void AttitudeRequestsReportWhetherTheyAreMet()
    {
        D(Offset.CurrentBank) = 10d;
        // A request 0.05 from the current bank counts as met, but one 2 away does not, though its
        // target is still stored. Pitch follows the same rule.
        Assert.True(Module1.SetBankAngle(Module1.app, 10.05, 1d));
        Assert.False(Module1.SetBankAngle(Module1.app, 12d, 1d));
        Assert.Equal(12d, D(Offset.TargetBank));
        D(Offset.CurrentPitch) = -2d;
        Assert.True(Module1.SetPitchAngle(Module1.app, -2.05, 1d));
        Assert.False(Module1.SetPitchAngle(Module1.app, 3d, 1d));
        Assert.Equal(3d, D(Offset.TargetPitch));
    }

    [Fact]
    public void SpeedRunsOnlyWhenEnabledAndPicksAirOrGround()
    {
        D(Offset.TargetSpeed) = 100d;
        D(Offset.AirSpeed) = 90d;
        D(Offset.GroundSpeed) = 96d;
        // In the air only the air speed integral moves, by 100 - 90 = 10. On the ground only the
        // ground one moves, by 100 - 96 = 4.
        Assert.False(Module1.SetSpeed(Module1.app, 0d, 1));
        Assert.Equal((10d, 0d), (D(Offset.AirSpeedErrorSum), D(Offset.GroundSpeedErrorSum)));
        B(Offset.OnGround) = 1;
        Module1.SetSpeed(Module1.app, 0d, 1);
        Assert.Equal((10d, 4d), (D(Offset.AirSpeedErrorSum), D(Offset.GroundSpeedErrorSum)));
        // With SpeedFlag clear, process_speed changes no sum, whatever the speed mode. Once the
        // flag is set, it adds another 4.
        Module1.process_speed();
        I(Offset.SpeedMode) = 2;
        Module1.process_speed();
        Assert.Equal(4d, D(Offset.GroundSpeedErrorSum));
        B(Offset.SpeedFlag) = 1;
        Module1.process_speed();
        Assert.Equal(8d, D(Offset.GroundSpeedErrorSum));
    }

    [Fact]
    public void TrackingOffClearsTrackingAndTrailingTemporaryFixes()
    {
        // Fixes 0, 2 and 3 are marked temporary. tracking_off drops the trailing two, stopping at
        // the unmarked fix 1. It also resets the tracking counters and callouts, and
        // use_trueheadings takes the value of ouse_trueheadings.
        byte* fixes = (byte*)Module1.calloc(4u, Offset.NavaidSize);
        Module1.fix = fixes;
        Module1.fixindexmax = 4;
        fixes[Offset.NavaidTemporary] = 1;
        fixes[2 * Offset.NavaidSize + Offset.NavaidTemporary] = 1;
        fixes[3 * Offset.NavaidSize + Offset.NavaidTemporary] = 1;
        Module1.trackingmode = 3;
        Module1.trackingstep = 2;
        Module1.say500 = true;
        Module1.ouse_trueheadings = true;
        I(Offset.TargetCount) = 5;
        Module1.tracking_off();
        Assert.Equal((0, 0, false, true), (Module1.trackingmode, Module1.trackingstep, Module1.say500, Module1.use_trueheadings));
        Assert.Equal((0, 2, 2), (I(Offset.TargetCount), I(59007676), Module1.fixindexmax));
        // With fix 1 marked too, the count goes from 2 to 1.
        fixes[Offset.NavaidSize + Offset.NavaidTemporary] = 1;
        Module1.RemoveTrailingTemporaryFixes();
        Assert.Equal(1, Module1.fixindexmax);
    }

    [Fact]
    public void ResetToCurrentFlightStateSelectsTheCurrentHeadingAndAltitude()
    {
        // 10000 feet is stored as 10000 * 0.3048 = 3048 metres, compared to nine decimal places.
        D(Offset.Heading) = 123d;
        D(Offset.AltitudeFeet) = 10000d;
        Module1.ils_flare_set = true;
        Module1.say50 = true;
        Module1.ResetToCurrentFlightState();
        Assert.Equal(123d, D(Offset.SelectedHeading));
        Assert.Equal(3048d, D(Offset.SelectedAltitude), 9);
        Assert.False(Module1.ils_flare_set || Module1.say50);
    }
}

/// <summary>
/// Steering, speed and commands with the simulator connected through the start: what the
/// simulator receives.
/// </summary>
public unsafe class SimulatorTests : ProgramTest
{
    [Fact]
    public void CommandsReachTheSimulator()
    {
        // Each entry is the event id and the value sent. Events 35 and 36 are the throttle pair,
        // and -16383 is the axis floor.
        Module1.TransmitCourseEvent(Module1.app, 270d);
        Module1.SetEngineAxesHigh(Module1.app, 1d);
        Module1.SetEngineAxesLow(Module1.app);
        Module1.TransmitEvent16(Module1.app);
        Module1.TransmitEvent48Off(Module1.app);
        Module1.SetFlapsPosition(Module1.app, 2);
        Module1.TransmitAxisEvent33(Module1.app, 0.5);
        Module1.TransmitAxisEvent33(Module1.app, -0.5);
        Module1.IncreaseSimRate(Module1.app);
        Module1.DecreaseSimRate(Module1.app);
        Assert.Equal(new[] { "15 270", "35 10000", "36 10000", "35 -16383", "36 -16383", "16 1", "48 0", "24 8190", "33 8191", "33 -8191", "44 1", "45 1" }, Events());
    }

    [Fact]
    public void SwitchesSendOnlyFromTheMatchingState()
    {
        // Event 39 serves both switch calls, so only SwitchState decides which one sends: at 0
        // only SwitchOnIfOff does, and at 1 only SwitchOffIfOn does.
        Module1.SwitchOffIfOn(Module1.app);
        Module1.SwitchOnIfOff(Module1.app);
        D(Offset.SwitchState) = 1d;
        Module1.SwitchOnIfOff(Module1.app);
        Module1.SwitchOffIfOn(Module1.app);
        Assert.Equal(new[] { "39 1", "39 1" }, Events());
    }

    [Fact]
    public void SetSimRateStepsUntilTheRateIsReached()
    {
        // A rate that is already reached sends nothing. Otherwise one 44 or 45 event goes out per
        // step.
        Module1.SetSimRate(Module1.app, 1d);
        Assert.Empty(Events());
        Module1.SetSimRate(Module1.app, 3d);
        Assert.Equal(new[] { "44 1", "44 1" }, Events());
        Module1.SetSimRate(Module1.app, 0.5);
        Assert.Equal(new[] { "45 1" }, Events());
    }

    [Fact]
    public void ControllersCommandTheAxesWithSignClampAndIntegral()
    {
        // A bank error of 10 at sim rate 1 gives 10 * 400 + 10 * 10 = 4100. The second call sums
        // 20 for 4200, and init_errors brings it back to 4100. A pitch error of -90 gives -36900,
        // clamped to -16383.
        Module1.SetBankAngle(Module1.app, 10d, 1d);
        Module1.SetBankAngle(Module1.app, 10d, 1d);
        Module1.init_errors();
        Module1.SetBankAngle(Module1.app, 10d, 1d);
        Module1.SetPitchAngle(Module1.app, -90d, 1d);
        Assert.Equal(new[] { "40 4100", "40 4200", "40 4100", "41 -16383" }, Events());
    }

    [Fact]
    public void SteeringUsesTheHeadingControllerInTheAirAndGroundSteeringOnTheGround()
    {
        // In the air the rudder gets HeadingDifference 10 * 400 plus the sum 10 * 10, which is
        // 4100.
        Module1.SteerToHeading(Module1.app, 10d);
        Assert.Equal(new[] { "40 4100", "42 4100" }, Events());
        Module1.init_errors();
        B(Offset.OnGround) = 1;
        // On the ground, 350 is -10 from heading 0, so the rudder gets -4000 - 100 and the aileron
        // gets 0.
        Module1.SteerToHeading(Module1.app, 350d);
        Assert.Equal(new[] { "40 0", "42 -4100" }, Events());
        B(Offset.TaxiMode) = 1;
        // This call finds the sum at -20, giving -4000 - 200 = -4200.
        Module1.SteerToHeading(Module1.app, 350d);
        Assert.Equal(new[] { "42 -4200" }, Events());
    }

    [Fact]
    public void SpeedDrivesTheThrottleCappedWhenTaxiingAndBrakesWhenTooFast()
    {
        // An air speed 20 under target gives 20 * 400 + 20 * 10 = 8200 on both throttles. On the
        // ground, 20 over target gives -8200 and a brake command of 20 * 400 = 8000.
        D(Offset.TargetSpeed) = 120d;
        D(Offset.AirSpeed) = 100d;
        Module1.SetSpeed(Module1.app, 120d, 1);
        Assert.Equal(new[] { "35 8200", "36 8200" }, Events());
        B(Offset.OnGround) = 1;
        D(Offset.TargetSpeed) = 10d;
        D(Offset.GroundSpeed) = 30d;
        Module1.SetSpeed(Module1.app, 10d, 1);
        Assert.Equal(new[] { "35 -8200", "36 -8200", "43 8000" }, Events());
        D(Offset.GroundSpeed) = 0d;
        B(Offset.TaxiMode) = 1;
        B(Offset.SpeedFlag) = 1;
        // Speed mode 2 lowers the throttle's upper clamp to -8192, so the command is sent as
        // -8192. A speed under target makes the brake command negative, which is clamped to 0.
        I(Offset.SpeedMode) = 2;
        Module1.process_speed();
        Assert.Equal(new[] { "35 -8192", "36 -8192", "43 0" }, Events());
    }
}
