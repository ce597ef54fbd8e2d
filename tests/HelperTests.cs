/*
 * Checks the small helpers in isolation: text trimming, case and digit tests, rounding, heading
 * arithmetic, the inline-or-heap string layout that StringAssign relies on, and the rectangle
 * initialisers. Each expected value comes straight from one helper call, with no simulator
 * involved.
 */
using Xunit;

/// <summary>
/// Text and heading helpers, native string and rectangle helpers.
/// </summary>
public unsafe class HelperTests : BlockTest
{
    /// <summary>
    /// Runs trim in place on a native copy and reads the result back.
    /// </summary>
    private static string Trimmed(string text)
    {
        sbyte* s = S(text);
        Module1.trim(s);
        return Text(s);
    }

    [Fact]
    public void TextHelpers()
    {
        // Spaces, tabs and a newline are stripped from both ends, but a lone trailing carriage
        // return stays. An empty string counts as numeric.
        Assert.Equal("a b", Trimmed(" \ta b \t\n"));
        Assert.Equal("x\r", Trimmed("x\r"));
        Assert.Equal("", Trimmed(" \t "));
        Assert.Equal("ABZ-Q1", Text(Module1.uppercase(S("abz-Q1"))));
        Assert.Equal(1, Module1.isnumeric(S("0123")));
        Assert.Equal(0, Module1.isnumeric(S("12a")));
        Assert.Equal(1, Module1.isnumeric(S("")));
    }

    [Fact]
    public void RoundTakesTiesUp()
    {
        // Ties go toward positive infinity, so -2.5 becomes -2, not -3.
        Assert.Equal(3, Module1.Round(2.5));
        Assert.Equal(-2, Module1.Round(-2.5));
        Assert.Equal(2, Module1.Round(2.4));
    }

    [Fact]
    public void HeadingsWrapOnceAndDiffersAreSigned()
    {
        // AddHeading wraps once and maps 340 + 20 to 360, not 0. headingdiff returns the first
        // heading minus the second, folded so that 10 - 350 gives 20 and 270 - 90 gives 180.
        Assert.Equal(10d, Module1.AddHeading(350d, 20d));
        Assert.Equal(340d, Module1.AddHeading(10d, -30d));
        Assert.Equal(360d, Module1.AddHeading(340d, 20d));
        Assert.Equal(20d, Module1.headingdiff(10d, 350d));
        Assert.Equal(-20d, Module1.headingdiff(350d, 10d));
        Assert.Equal(0d, Module1.headingdiff(90d, 90d));
        Assert.Equal(180d, Module1.headingdiff(270d, 90d));
    }

    [Fact]
    public void StringConstructKeepsShortTextInlineAndLongTextOnTheHeap()
    {
        std.String s;
        // Under 16 bytes, the text sits in the buffer with capacity 15, while 32 bytes go behind
        // the heap pointer in the first word. StringTidy returns the string to an empty inline
        // one.
        Module1.StringConstruct(&s, S("short"));
        Assert.Equal(5u, s.length);
        Assert.Equal(15u, s.capacity);
        Assert.Equal("short", Text(s.buffer));
        std.String t;
        Module1.StringConstruct(&t, S("a text longer than fifteen bytes"));
        Assert.Equal(32u, t.length);
        Assert.True(t.capacity >= 16u);
        Assert.Equal("a text longer than fifteen bytes", Text(*(sbyte**)&t));
        Module1.StringTidy(&t);
        Assert.Equal(0u, t.length);
        Assert.Equal(15u, t.capacity);
        Assert.Equal("", Text(t.buffer));
    }

    [Fact]
    public void StringAssignMovesTheWholeHeapPointer()
    {
        std.String from, to;
        Module1.StringConstruct(&from, S("a text longer than fifteen bytes"));
        Module1.StringConstruct(&to, S("x"));
        sbyte* heap = *(sbyte**)&from;
        // Assigning a heap string hands over its pointer and empties the source. Assigning a
        // string to itself keeps its length of 32, and a short source lands inline with capacity
        // 15.
        Module1.StringAssign(&to, &from);
        Assert.True(heap == *(sbyte**)&to);
        Assert.Equal("a text longer than fifteen bytes", Text(*(sbyte**)&to));
        Assert.Equal(0u, from.length);
        Assert.Equal(15u, from.capacity);
        Module1.StringAssign(&to, &to);
        Assert.Equal(32u, to.length);
        Module1.StringConstruct(&from, S("inline"));
        Module1.StringAssign(&to, &from);
        Assert.Equal("inline", Text(to.buffer));
        Assert.Equal(15u, to.capacity);
    }

    [Fact]
    public void StringAssignCopiesFromInsideItself()
    {
        std.String s;
        Module1.StringConstruct(&s, S("hello, a text longer than fifteen bytes"));
        sbyte* data = *(sbyte**)&s;
        // StringInside covers data up to but not including data + length, and null is outside. The
        // 5 bytes taken from inside are copied aside before StringTidy frees the heap buffer, and
        // they fit inline.
        Assert.True(Module1.StringInside(&s, data + 3));
        Assert.False(Module1.StringInside(&s, data + s.length));
        Assert.False(Module1.StringInside(&s, null));
        Module1.StringAssign(&s, data, 5u);
        Assert.Equal("hello", Text(s.buffer));
        Assert.Equal(15u, s.capacity);
    }

    [Fact]
    public void RectangleInits()
    {
        sf.IntRect i = new sf.IntRect { left = 1, top = 2, width = 3, height = 4 };
        // IntRectInit zeroes all four fields. FloatRectInit sets them from its arguments or, given
        // none, zeroes them.
        Module1.IntRectInit(&i);
        Assert.Equal(new sf.IntRect(), i);
        sf.FloatRect f;
        Module1.FloatRectInit(&f, 1f, 2f, 3f, 4f);
        Assert.Equal(new sf.FloatRect { left = 1f, top = 2f, width = 3f, height = 4f }, f);
        Module1.FloatRectInit(&f);
        Assert.Equal(new sf.FloatRect(), f);
    }
}
