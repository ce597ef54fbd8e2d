using System;
using System.Text;

unsafe partial class Module1
{
    #region Layout

    /// <summary>
    /// Airspeed in the unit of TargetSpeed. The air speed controller holds it at TargetSpeed.
    /// </summary>
    private const int AirSpeed = 59006016;
    /// <summary>
    /// Controller integrals. init_errors zeroes each of them, as it does HeadingErrorSum.
    /// </summary>
    private const int SteeringErrorSum = 59006088;
    private const int GroundSpeedErrorSum = 59007232;
    private const int AirSpeedErrorSum = 59007256;
    private const int PitchErrorSum = 59007440;
    private const int BankErrorSum = 59007496;

    /// <summary>
    /// Client events of the control axes. The throttle uses events 35 and 36, as SetEngineAxesHigh
    /// does.
    /// </summary>
    private const uint AileronEvent = 40u;
    private const uint ElevatorEvent = 41u;
    private const uint RudderEvent = 42u;
    private const uint BrakeEvent = 43u;
    /// <summary>
    /// An axis runs from -16383 to 16383, as SetEngineAxesLow sends. Taxiing caps the throttle at a
    /// quarter of its travel.
    /// </summary>
    private const double AxisLimit = 16383d;
    private const double TaxiThrottleLimit = -8192d;
    /// <summary>
    /// Axis units per unit of error, and per unit of summed error.
    /// </summary>
    private const double ControlGain = 400d;
    private const double IntegralGain = 10d;

    /// <summary>
    /// Control ids of the autopilot dialog's selected heading and altitude fields.
    /// </summary>
    private const int HeadingDisplay = 40080;
    private const int AltitudeDisplay = 40081;

    #endregion

    /// <summary>
    /// Central angle in radians between two positions given in radians (haversine).
    /// </summary>
    internal static double GreatCircleAngle(VECTOR3 from, VECTOR3 to)
    {
        double dlat = Math.Sin((to.y - from.y) / 2d);
        double dlon = Math.Sin((to.x - from.x) / 2d);
        double h = dlat * dlat + Math.Cos(from.y) * Math.Cos(to.y) * dlon * dlon;
        return 2d * Math.Atan2(Math.Sqrt(h), Math.Sqrt(1d - h));
    }

    /// <summary>
    /// Initial true course in degrees, 0 to under 360, from the first position to the second.
    /// </summary>
    internal static double GreatCircleBearing(VECTOR3 from, VECTOR3 to)
    {
        double y = Math.Sin(to.x - from.x) * Math.Cos(to.y);
        double x = Math.Cos(from.y) * Math.Sin(to.y) - Math.Sin(from.y) * Math.Cos(to.y) * Math.Cos(to.x - from.x);
        return (Math.Atan2(y, x) * DEG + 360d) % 360d;
    }

    /// <summary>
    /// Sets the string to _Count bytes from _Ptr. A source inside the string is copied aside first,
    /// since StringTidy frees a heap buffer.
    /// </summary>
    internal static std.String* StringAssign(std.String* str, sbyte* _Ptr, uint _Count)
    {
        sbyte* copy = null;
        if (StringInside(str, _Ptr))
        {
            copy = (sbyte*)@new(_Count + 1u);
            memmove(copy, _Ptr, _Count);
            _Ptr = copy;
        }
        StringTidy(str);
        sbyte* data = (sbyte*)str;
        if (_Count >= 16u)
        {
            data = (sbyte*)@new(_Count + 1u);
            *(sbyte**)str = data;
            *(uint*)((byte*)str + 20) = _Count;
        }
        memmove(data, _Ptr, _Count);
        data[_Count] = 0;
        *(uint*)((byte*)str + 16) = _Count;
        if (copy != null)
            delete(copy);
        return str;
    }

    internal static void ClearTrackingTargets()
    {
        IntAt(app, TargetCount) = 0;
    }

    internal static void update_hdg_display()
    {
        if (hApWindow != null)
            SetDialogNumber(HeadingDisplay, Round(DoubleAt(app, SelectedHeading)));
    }

    /// <summary>
    /// The block holds metres and the field shows feet.
    /// </summary>
    internal static void update_alt_display()
    {
        if (hApWindow != null)
            SetDialogNumber(AltitudeDisplay, Round(DoubleAt(app, SelectedAltitude) / 0.3048));
    }

    private static void SetDialogNumber(int id, int value)
    {
        fixed (byte* text = Encoding.ASCII.GetBytes(value + "\0"))
            SetDlgItemTextA(hApWindow, id, (sbyte*)text);
    }

    /// <summary>
    /// Closes the simulator connection and frees the state block and the database tables.
    /// </summary>
    internal static void module_deinit()
    {
        if (hSimConnect != null)
            SimConnect_Close(hSimConnect);
        hSimConnect = null;
        free(vor);
        free(ndb);
        free(rw);
        free(icao);
        free(wp);
        free(fix);
        free(aircrafts);
        free(app);
        app = null;
    }

    internal static void UpdateBankControl(Autopilot* ap)
    {
        double command = PiCommand(ap, BankErrorSum, DoubleAt(ap, TargetBank) - DoubleAt(ap, CurrentBank));
        TransmitAxis(AileronEvent, command, -AxisLimit, AxisLimit);
    }

    internal static void UpdatePitchControl(Autopilot* ap)
    {
        double command = PiCommand(ap, PitchErrorSum, DoubleAt(ap, TargetPitch) - DoubleAt(ap, CurrentPitch));
        TransmitAxis(ElevatorEvent, command, -AxisLimit, AxisLimit);
    }

    /// <summary>
    /// Rudder from the heading difference and the sum that SteerToHeading keeps.
    /// </summary>
    internal static void UpdateHeadingControl(Autopilot* ap)
    {
        double command = DoubleAt(ap, HeadingDifference) * ControlGain + DoubleAt(ap, HeadingErrorSum) * IntegralGain;
        TransmitAxis(RudderEvent, command, -AxisLimit, AxisLimit);
    }

    internal static void UpdateGroundSteering(Autopilot* ap, double newheading)
    {
        double command = PiCommand(ap, SteeringErrorSum, headingdiff(newheading, DoubleAt(ap, Heading)));
        TransmitAxis(RudderEvent, command, -AxisLimit, AxisLimit);
    }

    internal static void UpdateAirSpeedControl(Autopilot* ap, int speedmode)
    {
        TransmitThrottle(PiCommand(ap, AirSpeedErrorSum, DoubleAt(ap, TargetSpeed) - DoubleAt(ap, AirSpeed)), speedmode);
    }

    /// <summary>
    /// Brakes apply only when faster than the target, harder the larger the excess.
    /// </summary>
    internal static void UpdateGroundSpeedControl(Autopilot* ap, int speedmode)
    {
        double error = DoubleAt(ap, TargetSpeed) - DoubleAt(ap, GroundSpeed);
        TransmitThrottle(PiCommand(ap, GroundSpeedErrorSum, error), speedmode);
        TransmitAxis(BrakeEvent, -error * ControlGain, 0d, AxisLimit);
    }

    /// <summary>
    /// Adds error / timeacc to the sum at errorSum, as SteerToHeading does, and returns the
    /// proportional plus integral command.
    /// </summary>
    private static double PiCommand(Autopilot* ap, int errorSum, double error)
    {
        DoubleAt(ap, errorSum) += error / timeacc;
        return error * ControlGain + DoubleAt(ap, errorSum) * IntegralGain;
    }

    /// <summary>
    /// Speed mode 2 is taxiing, which caps the throttle lower.
    /// </summary>
    private static void TransmitThrottle(double command, int speedmode)
    {
        double limit = speedmode == 2 ? TaxiThrottleLimit : AxisLimit;
        TransmitAxis(35u, command, -AxisLimit, limit);
        TransmitAxis(36u, command, -AxisLimit, limit);
    }

    private static void TransmitAxis(uint eventId, double command, double low, double high)
    {
        if (hSimConnect != null)
            SimConnect_TransmitClientEvent(hSimConnect, 0u, eventId, (uint)(int)Math.Max(low, Math.Min(high, command)), 1u, 16u);
    }
}
