// Stand-in declarations for the outside types that Module1's native calls name: Win32 handles and
// structs, the C runtime, Windows sockets, SimConnect, SFML, the C++ library and the XML parser.
// They are not the vendors' headers. A type is opaque unless the program reads or fills a field.
using System;

public struct HWND__ { }
public struct HINSTANCE__ { }
public struct HMENU__ { }
public struct HICON__ { }
public struct HDC__ { }
public struct HBITMAP__ { }
public struct HACCEL__ { }
public struct tagRECT { }
public struct tagBITMAPINFO { }
public struct tagOFNA { }
public struct _SYSTEMTIME { }
public struct _WIN32_FIND_DATAA { }

public struct tagPOINT
{
    public int x;
    public int y;
}

public unsafe struct tagMSG
{
    public HWND__* hwnd;
    public uint message;
    public UIntPtr wParam;
    public IntPtr lParam;
    public uint time;
    public tagPOINT pt;
}

public unsafe struct tagWNDCLASSEXA
{
    public uint cbSize;
    public uint style;
    public IntPtr lpfnWndProc;
    public int cbClsExtra;
    public int cbWndExtra;
    public HINSTANCE__* hInstance;
    public HICON__* hIcon;
    public HICON__* hCursor;
    public void* hbrBackground;
    public sbyte* lpszMenuName;
    public sbyte* lpszClassName;
    public HICON__* hIconSm;
}

// C runtime
public struct tm
{
    public int tm_sec;
    public int tm_min;
    public int tm_hour;
    public int tm_mday;
    public int tm_mon;
    public int tm_year;
    public int tm_wday;
    public int tm_yday;
    public int tm_isdst;
}

public struct _iobuf { }

// Windows sockets
public struct sockaddr { }
public struct in_addr { }
public struct hostent { }
public struct WSAData { }

// SimConnect
public struct SIMCONNECT_RECV { }
public enum SIMCONNECT_SIMOBJECT_TYPE { }
public enum SIMCONNECT_PERIOD { }
public enum SIMCONNECT_DATATYPE { }

// XML parser
public struct XMLNode { }

namespace sf
{
    public struct CircleShape { }
    public struct Clock { }
    public struct Color { }
    public struct ContextSettings { }
    public struct Drawable { }
    public struct Font { }
    public struct Image { }
    public struct RectangleShape { }
    public struct RenderStates { }
    public struct RenderTarget { }
    public struct RenderTexture { }
    public struct RenderWindow { }
    public struct Shape { }
    public struct Sprite { }
    public struct String { }
    public struct Text { }
    public struct Texture { }
    public struct Transformable { }
    public struct Vector2f { }
    public struct Vertex { }
    public struct VertexArray { }
    public struct View { }
    public struct Window { }
    public struct WindowSize { }
    public enum PrimitiveType { }
    public enum WindowFlag { }

    public struct FloatRect
    {
        public float left;
        public float top;
        public float width;
        public float height;
    }

    public struct IntRect
    {
        public int left;
        public int top;
        public int width;
        public int height;
    }
}

// C++ library
namespace std
{
    /// <summary>
    /// Inline characters below 16 bytes, else a heap pointer in the first word; length at 16 and
    /// capacity at 20.
    /// </summary>
    public unsafe struct String
    {
        public fixed sbyte buffer[16];
        public uint length;
        public uint capacity;
    }

    public struct exception { }

    public struct locale
    {
        public struct facet { }
        public struct _Locimp { }
    }
}
