using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using QvxAppShared.UI.Xplorer;
using SylaNor.Maps.OTK;

namespace Pe
{
    /// <summary>
    /// Converts a value-type source into a value-type destination passed by ref, so the caller owns
    /// the destination storage and the converter fills it in place instead of returning a new copy.
    /// </summary>
    public delegate void StructConverter<TSource, TDestination>(TSource source, ref TDestination destination)where TSource :struct where TDestination :struct;
    internal class InitHelper
    {
    /// <summary>
    /// Static field, so it is shared by every caller of Init and starts as false.
    /// </summary>
    static bool initialized;
    internal static void Init( )
    {
    }
    }
    /// <summary>
    /// Describes a disposable pixel buffer exposed as a raw pointer plus its dimensions, comparable
    /// to other buffers through IEquatable; GetSubRect hands back another IImageBuffer for a
    /// rectangle of this one.
    /// </summary>
    public interface IImageBuffer:IDisposable, IEquatable< IImageBuffer >
    {
    IntPtr ImageData
    {get;
    }
    int Width
    {get;
    }
    int Height
    {get;
    }
    int Stride
    {get;
    }
    IntSize Size
    {get;
    }
    PixelLayout ColorInfo
    {get;
    }
    /// <summary>
    /// Two overloads: one takes a column and a row, the other only a row, and both return an IntPtr
    /// rather than copied pixel data.
    /// </summary>
    IntPtr GetData( int x, int y );
    IntPtr GetData( int y );
    IImageBuffer GetSubRect( IntRect rect );
    }
    /// <summary>
    /// Plain pair of mutable ints; being a struct, it is copied on assignment, so changing a copy's
    /// First leaves the original unchanged.
    /// </summary>
    public struct IntPair
    {
    public int First;
    public int Second;
    }
    /// <summary>
    /// Tile work queue: jobs are counted separately as queued, running and finished, and individual
    /// results are fetched by the same string id used as the key in SetAreas.
    /// </summary>
    public interface ITilePreparer:IDisposable
    {
    void Clear( );
    void Prepare( );
    int GetQueuedCount( );
    int GetRunningCount( );
    int GetFinishedCount( );
    TileImage GetJob( string id );
    void SetAreas( Dictionary< string, LanraVia.Geo.LocationArea >areas );
    /// <summary>
    /// Returns a Task so the caller can await completion of a single AreaJob.
    /// </summary>
    Task DoJob( AreaJob job );
    ICollection< AreaJob >GetJobs( );
    }
    /// <summary>
    /// Values are explicit, so None = 0 is also what an unassigned field of this type holds.
    /// </summary>
    public enum ModuleFeature
    {
    None=0,Routing=1,Navi=2,Gps=3,RouteOptimization=4,}
    /// <summary>
    /// The HUC returned by YGVb is the same type bGVO accepts, and QGVL can be asked either by
    /// string or by ModuleFeature.
    /// </summary>
    public interface ILicensedModule
    {
    string Name
    {get;
    }
    string QvArticleNo
    {get;
    }
    HUC YGVb( );
    void bGVO( HUC license );
    string WGVS( );
    bool QGVL( string feature );
    bool QGVL( ModuleFeature feature );
    }
    /// <summary>
    /// Pixel24A, Pixel24B and Pixel24C share the same three-byte field layout but are distinct
    /// types, so one cannot be assigned to another without an explicit conversion such as a
    /// StructConverter.
    /// </summary>
    public struct Pixel24A
    {
    public byte Channel0;
    public byte Channel1;
    public byte Channel2;
    }
    public struct Pixel24B
    {
    public byte Channel0;
    public byte Channel1;
    public byte Channel2;
    }
    /// <summary>
    /// Four doubles in declaration order; internal, so it is not visible outside this assembly.
    /// </summary>
    internal struct DoubleQuad
    {
    public double Value0;
    public double Value1;
    public double Value2;
    public double Value3;
    }
    /// <summary>
    /// Each notification returns a Task, letting the sender await every listener's update.
    /// </summary>
    public interface IDbUpdateListener
    {
    Task UpdateAfterDelete( LanraVia.Db.Selection selection );
    /// <summary>
    /// Besides the selection, the change notification passes the originating control and a
    /// WhatsChanging value.
    /// </summary>
    Task UpdateAfterChange( LanraVia.Db.Selection selection, Eto.Forms.Control control, LanraVia.Db.WhatsChanging changing );
    Task UpdateAfterNew( LanraVia.Db.Selection selection, bool selectNew );
    Task UpdateAfterUnitsChange( );
    }
    /// <summary>
    /// Map layer contract: it is initialised from a mark, a map control and a progress callback,
    /// exposes tile preparation, projection and bounds, and renders asynchronously into a 32-bit
    /// image renderer; it raises Disposed so holders can drop their references.
    /// </summary>
    public interface IMapLayer:IDisposable
    {
    event EventHandler Disposed;
    Task OnMarksChanged( object sender, List< LanraVia.Db.IMarkEx >marks );
    ITilePreparer TilePreparer
    {get;
    }
    void Init( LanraVia.Db.IMarkEx mark, SylaNor.Maps.IMapControlQvx1 mapControl,
    LanraVia.ReportProgressDelegate progress );
    void Load( );
    void Update( LanraVia.Db.IMarkEx mark, LanraVia.Db.WhatsChanging changing );
    void Clear( );
    void Invalidate( );
    string RenderStatistic
    {get;
    }
    bool Contains( LanraVia.Db.IMarkEx mark );
    SylaNor.Maps.World.IRenderObject RenderObjectScreen
    {get;
    set;
    }
    SylaNor.Maps.World.IRenderObject RenderObjectWorld
    {get;
    set;
    }
    SylaNor.Maps.World.IRenderObject RenderObjectWorld2
    {get;
    set;
    }
    /// <summary>
    /// Takes a separate source layer and a CancellationToken; the bool result reports the render
    /// outcome to the awaiting caller.
    /// </summary>
    Task< bool >RenderAsync( LanraVia.Geo.LocationArea area, SylaNor.Maps.Scene.IGraphicsRendererImg32 renderer,

IMapLayer source, CancellationToken token);
    string MetaInfo
    {get;
    }
    string Copyright
    {get;
    }
    List< string >ModuleIds
    {get;
    }
    /// <summary>
    /// Returns the pixel position through two out floats rather than a struct.
    /// </summary>
    void ToPixel( LanraVia.Geo.Coordinate coordinate, out float x, out float y );
    LanraVia.Geo.Coordinate Transform( LanraVia.Geo.Coordinate coordinate );
    LanraVia.Maps.Projection.IMapProjection ProjectionMap
    {get;
    set;
    }
    Eto.Drawing.Rectangle BitmapSizePixel
    {get;
    set;
    }
    bool Visible
    {get;
    set;
    }
    int DrawOrder
    {get;
    set;
    }
    int MinLevel
    {get;
    }
    int MaxLevel
    {get;
    }
    LanraVia.Db.IMarkEx MarkEx
    {get;
    }
    LanraVia.Geo.LocationArea Boundingbox
    {get;
    set;
    }
    /// <summary>
    /// The overload taking bounds receives an explicit LocationArea; the parameterless one takes no
    /// area.
    /// </summary>
    List< LanraVia.Geo.LocationArea >GetTileAreas( );
    List< LanraVia.Geo.LocationArea >GetTileAreas( LanraVia.Geo.LocationArea bounds );
    Eto.Drawing.Size OriginalTilePixelSize
    {get;
    }
    }
    public struct Pixel24C
    {
    public byte Channel0;
    public byte Channel1;
    public byte Channel2;
    }
    }

namespace Qv7.Declares
{
/// <summary>
/// Marked Serializable so runtime serializers accept it; all three fields are public.
/// </summary>
[System.Serializable]
public struct sMarkHeader
{
public string key;
public string info;
public int flags;
}
}

namespace SylaNor.Maps.Source.Ecw
{
 /// <summary>
 /// Mirrors a native structure, so field order and types must match the native side exactly; C#
 /// structs default to sequential layout, which keeps this order when marshalling.
 /// </summary>
 public struct NCSFileInfo
{
public uint nSizeX;
public uint nSizeY;
public ushort nBands;
public ushort nCompressionRate;
public NCSCellSizeUnitType eCellSizeUnits;
public double fCellIncrementX;
public double fCellIncrementY;
public double fOriginX;
public double fOriginY;
/// <summary>
/// LPStr marshals the string as a pointer to a null-terminated ANSI character string.
/// </summary>
[MarshalAs(UnmanagedType.LPStr)]
public string szDatum;
[MarshalAs(UnmanagedType.LPStr)]
public string szProjection;
public double fCWRotationDegrees;
public NCSFileColorSpace eColorSpace;
public NCSCellType eCellType;
/// <summary>
/// Kept as a raw IntPtr, so the marshaller does not follow it; any data behind it has to be read
/// manually.
/// </summary>
public IntPtr pBands;
public byte nFormatVersion;
}
 /// <summary>
 /// Ten metadata strings, every one marshalled as a null-terminated ANSI pointer.
 /// </summary>
 public struct NCSFileMetaData
{
[MarshalAs(UnmanagedType.LPStr)]
public string sClassification;
[MarshalAs(UnmanagedType.LPStr)]
public string sAcquisitionDate;
[MarshalAs(UnmanagedType.LPStr)]
public string sAcquisitionSensorName;
[MarshalAs(UnmanagedType.LPStr)]
public string sCompressionSoftware;
[MarshalAs(UnmanagedType.LPStr)]
public string sAuthor;
[MarshalAs(UnmanagedType.LPStr)]
public string sCopyright;
[MarshalAs(UnmanagedType.LPStr)]
public string sCompany;
[MarshalAs(UnmanagedType.LPStr)]
public string sEmail;
[MarshalAs(UnmanagedType.LPStr)]
public string sAddress;
[MarshalAs(UnmanagedType.LPStr)]
public string sTelephone;
}
 public struct NCSFileBandInfo
{
public byte nBits;
/// <summary>
/// Declared as byte rather than bool: a bool field in a marshalled struct defaults to a four-byte
/// Win32 BOOL, which would shift the following fields.
/// </summary>
public byte bSigned;
[MarshalAs(UnmanagedType.LPStr)]
public string szDesc;
}
public enum NCSCellType
{
/// <summary>
/// NCSCT_NUMVALUES = 10 equals the count of the ten cell types numbered 0 to 9 before it.
/// </summary>
NCSCT_UINT8=0,NCSCT_UINT16=1,NCSCT_UINT32=2,NCSCT_UINT64=3,NCSCT_INT8=4,NCSCT_INT16=5,NCSCT_INT32=6,NCSCT_INT64=7,NCSCT_float=8,NCSCT_double=9,NCSCT_NUMVALUES=10,}
public enum NCSCellSizeUnitType
{
ECW_CELL_UNITS_INVALID=(int)0,ECW_CELL_UNITS_METERS=(int)1,ECW_CELL_UNITS_DEGREES=(int)2,ECW_CELL_UNITS_FEET=(int)3,ECW_CELL_UNITS_UNKNOWN=(int)4,}
public enum NCSFileColorSpace
{
NCSCS_NONE=0,NCSCS_GREYSCALE=1,NCSCS_YUV=2,NCSCS_MULTIBAND=3,NCSCS_sRGB=4,NCSCS_YCbCr=5,}
/// <summary>
/// No access modifier, so the enum is internal; zero is success and the codes run without gaps from
/// 0 to NCS_MAX_ERROR_NUMBER = 110.
/// </summary>
enum NCSError
{
NCS_SUCCESS=(int)0,NCS_QUEUE_NODE_CREATE_FAILED=(int)1,NCS_FILE_OPEN_FAILED=(int)2,NCS_FILE_LIMIT_REACHED=(int)3,NCS_FILE_SIZE_LIMIT_REACHED=(int)4,NCS_FILE_NO_MEMORY=(int)5,NCS_CLIENT_LIMIT_REACHED=(int)6,NCS_DUPLICATE_OPEN=(int)7,NCS_PACKET_REQUEST_NYI=(int)8,NCS_PACKET_TYPE_ILLEGAL=(int)9,NCS_DESTROY_CLIENT_DANGLING_REQUESTS=(int)10,NCS_UNKNOWN_CLIENT_UID=(int)11,NCS_COULDNT_CREATE_CLIENT=(int)12,NCS_NET_COULDNT_RESOLVE_HOST=(int)13,NCS_NET_COULDNT_CONNECT=(int)14,NCS_NET_RECV_TIMEOUT=(int)15,NCS_NET_HEADER_SEND_FAILURE=(int)16,NCS_NET_HEADER_RECV_FAILURE=(int)17,NCS_NET_PACKET_SEND_FAILURE=(int)18,NCS_NET_PACKET_RECV_FAILURE=(int)19,NCS_NET_401_UNAUTHORISED=(int)20,NCS_NET_403_FORBIDDEN=(int)21,NCS_NET_404_NOT_FOUND=(int)22,NCS_NET_407_PROXYAUTH=(int)23,NCS_NET_UNEXPECTED_RESPONSE=(int)24,NCS_NET_BAD_RESPONSE=(int)25,NCS_NET_ALREADY_CONNECTED=(int)26,NCS_INVALID_CONNECTION=(int)27,NCS_WINSOCK_FAILURE=(int)28,NCS_SYMBOL_ERROR=(int)29,NCS_OPEN_DB_ERROR=(int)30,NCS_DB_QUERY_FAILED=(int)31,NCS_DB_SQL_ERROR=(int)32,NCS_GET_LAYER_FAILED=(int)33,NCS_DB_NOT_OPEN=(int)34,NCS_QT_TYPE_UNSUPPORTED=(int)35,NCS_PREF_INVALID_USER_KEY=(int)36,NCS_PREF_INVALID_MACHINE_KEY=(int)37,NCS_REGKEY_OPENEX_FAILED=(int)38,NCS_REGQUERY_VALUE_FAILED=(int)39,NCS_INVALID_REG_TYPE=(int)40,NCS_INVALID_ARGUMENTS=(int)41,NCS_ECW_ERROR=(int)42,NCS_SERVER_ERROR=(int)43,NCS_UNKNOWN_ERROR=(int)44,NCS_EXTENT_ERROR=(int)45,NCS_COULDNT_ALLOC_MEMORY=(int)46,NCS_INVALID_PARAMETER=(int)47,NCS_FILEIO_ERROR=(int)48,NCS_COULDNT_OPEN_COMPRESSION=(int)49,NCS_COULDNT_PERFORM_COMPRESSION=(int)50,NCS_GENERATED_TOO_MANY_OUTPUT_LINES=(int)51,NCS_USER_CANCELLED_COMPRESSION=(int)52,NCS_COULDNT_READ_INPUT_LINE=(int)53,NCS_INPUT_SIZE_EXCEEDED=(int)54,NCS_REGION_OUTSIDE_FILE=(int)55,NCS_NO_SUPERSAMPLE=(int)56,NCS_ZERO_SIZE=(int)57,NCS_TOO_MANY_BANDS=(int)58,NCS_INVALID_BAND_NR=(int)59,NCS_INPUT_SIZE_TOO_SMALL=(int)60,NCS_INCOMPATIBLE_PROTOCOL_VERSION=(int)61,NCS_WININET_FAILURE=(int)62,NCS_COULDNT_LOAD_WININET=(int)63,NCS_FILE_INVALID_SETVIEW=(int)64,NCS_FILE_NOT_OPEN=(int)65,NCS_JNI_REFRESH_NOT_IMPLEMENTED=(int)66,NCS_INCOMPATIBLE_COORDINATE_SYSTEMS=(int)67,NCS_INCOMPATIBLE_COORDINATE_DATUM=(int)68,NCS_INCOMPATIBLE_COORDINATE_PROJECTION=(int)69,NCS_INCOMPATIBLE_COORDINATE_UNITS=(int)70,NCS_COORDINATE_CANNOT_BE_TRANSFORMED=(int)71,NCS_GDT_ERROR=(int)72,NCS_NET_PACKET_RECV_ZERO_LENGTH=(int)73,NCS_UNSUPPORTEDLANGUAGE=(int)74,NCS_CONNECTION_LOST=(int)75,NCS_COORD_CONVERT_ERROR=(int)76,NCS_METABASE_OPEN_FAILED=(int)77,NCS_METABASE_GET_FAILED=(int)78,NCS_NET_HEADER_SEND_TIMEOUT=(int)79,NCS_JNI_ERROR=(int)80,NCS_DB_INVALID_NAME=(int)81,NCS_SYMBOL_COULDNT_RESOLVE_HOST=(int)82,NCS_INVALID_ERROR_ENUM=(int)83,NCS_FILE_EOF=(int)84,NCS_FILE_NOT_FOUND=(int)85,NCS_FILE_INVALID=(int)86,NCS_FILE_SEEK_ERROR=(int)87,NCS_FILE_NO_PERMISSIONS=(int)88,NCS_FILE_OPEN_ERROR=(int)89,NCS_FILE_CLOSE_ERROR=(int)90,NCS_FILE_IO_ERROR=(int)91,NCS_SET_EXTENTS_ERROR=(int)92,NCS_FILE_PROJECTION_MISMATCH=(int)93,NCS_GDT_UNKNOWN_PROJECTION=(int)94,NCS_GDT_UNKNOWN_DATUM=(int)95,NCS_GDT_USER_SERVER_FAILED=(int)96,NCS_GDT_REMOTE_PATH_DISABLED=(int)97,NCS_GDT_BAD_TRANSFORM_MODE=(int)98,NCS_GDT_TRANSFORM_OUT_OF_BOUNDS=(int)99,NCS_LAYER_DUPLICATE_LAYER_NAME=(int)100,NCS_LAYER_INVALID_PARAMETER=(int)101,NCS_PIPE_CREATE_FAILED=(int)102,NCS_FILE_MKDIR_EXISTS=(int)103,NCS_FILE_MKDIR_PATH_NOT_FOUND=(int)104,NCS_ECW_READ_CANCELLED=(int)105,NCS_JP2_GEODATA_READ_ERROR=(int)106,NCS_JP2_GEODATA_WRITE_ERROR=(int)107,NCS_JP2_GEODATA_NOT_GEOREFERENCED=(int)108,NCS_PROGRESSIVE_VIEW_TOO_LARGE=(int)109,NCS_MAX_ERROR_NUMBER=(int)110,}
}

namespace SylaNor.Maps.OTK
{
/// <summary>
/// Both properties are get-only, but the returned lists themselves can still be modified by
/// callers.
/// </summary>
public interface IShaders
{
List< Shader>Shaders
{get;
}
List< string>Uniforms
{get;
}
}
}

namespace SylaNor.Maps
{
public delegate void MapControlContentChangedDelegate( );
}

namespace SylaNor.Maps.Dashboard
{
/// <summary>
/// Flag values can be combined; 4 is unused. Example: Mouse | Scale = 1 + 16 = 17.
/// </summary>
[Flags]
public enum DashElement
{
Mouse=1,Cursor=2,Camera=8,Scale=16,Tooltip=32,NaviInstructions=64,NaviCurrent=128,Compass=256,Toolbar=512,Busy=1024,}
/// <summary>
/// Combinable layout flags, e.g. CenterTextHorizontally | CenterTextVertically = 16 + 32 = 48.
/// </summary>
[Flags]
public enum PanelAllign
{
Top=1,Right=2,DynamicWidth=4,DynamicHeight=8,CenterTextHorizontally=16,CenterTextVertically=32,AllignTextBottom=64,CenterHorizontally=128,}
public delegate void DashPopupDelegate( object parameter );
}

namespace SylaNor.Maps.Export
{
/// <summary>
/// Implicit numbering: Preparing = 0, BeginExporting = 1, Error = 2, Success = 3, Cancelled = 4.
/// </summary>
public enum ExportStatus
{
Preparing,
BeginExporting,
Error,Success,Cancelled,}
}

namespace SylaNor.Maps.Dems.Gmg
{
/// <summary>
/// Ok is zero and every failure code is negative, so a test for a value below zero catches NoValue,
/// OutOfBounds and Error alike.
/// </summary>
public enum ElevationResult
{
Ok=(int)0,NoValue=(int)-1,OutOfBounds=(int)-2,Error=(int)-3,}
}

namespace QvxAppShared.Navi
{
public delegate void RouterDbsChangedDelegate( );
}

namespace QvxAppShared.Search
{
public delegate void SearchFinishedDelegate( object sender, LanraVia.Portal.SearchResults results );
}

namespace QvxAppShared.Settings.Controls
{
/// <summary>
/// Set-only; the callback receives the control that changed and the new value as object.
/// </summary>
public interface ISettingsControl
{
Action< ISettingsControl, object >ValueChangedAction
{set;
}
}
}

namespace QvxAppShared.UI
{
 /// <summary>
 /// Implicit values DbMap = 0, Db = 1, Map = 2, so DbMap is the default.
 /// </summary>
 public enum MainWindowLayoutCenterMapOrDb
{
DbMap,Db,Map,}
 /// <summary>
 /// Values skip 0 and 2, so default(MainWindowLayoutPosition), which is 0, matches no named member.
 /// </summary>
 public enum MainWindowLayoutPosition
{
Left=1,Right=3,Bottom=4,CenterLeft=5,CenterRight=6,ExternalDefault=7,}
/// <summary>
/// Tabbed = 0 is the default mode.
/// </summary>
public enum MultiControlPanelMode
{
Tabbed,SplitterHorizontal,SplitterVertical,TableHorizontal,TableVertical,}
}

namespace QvxAppShared.UI.Calibration
{
public delegate void CalibrationChangedDelegate( LanraVia.Maps.Projection.CalibrationInfo calibration );
/// <summary>
/// Generic picker exposing an Eto control and a typed Value; OnNewValue delivers values of the same
/// T.
/// </summary>
public interface IProjParamsPicker< T>
{
Eto.Forms.Control PickerControl
{get;
}
T Value
{get;
set;
}
event ProjParamsChangedDelegate< T >OnNewValue;
}
public delegate void ProjParamsChangedDelegate< T >( T value );
}

namespace QvxAppShared.UI.Routing
{
public delegate void ParameterChangedDelegate( LanraVia.Navi.Profiles.Profile profile );
public delegate void RwpsChangedDelegate( );
}

namespace QvxAppShared.UI.Xplorer
{
 /// <summary>
 /// Normal = 0 is the default state.
 /// </summary>
 public enum DbItemState
{
Normal=(int)0,Closed=(int)1,Open=(int)2,Error=(int)3,}
public interface IDetails
{
List< Eto.Forms.Command >ToolbarCommands
{get;
}
void Refresh( );
/// <summary>
/// The WhatsChanging value is passed by ref, so the implementation can update the caller's copy.
/// </summary>
void SaveChanges( ref LanraVia.Db.WhatsChanging changing );
}
public interface IGridItemMark
{
LanraVia.Db.IMark Mark
{get;
}
}
public interface IPresenterExtra
{
void GotFocus( );
/// <summary>
/// Receives the menu's item collection together with the clicked item.
/// </summary>
void ContextmenuOpening( Eto.Forms.MenuItemCollection items, ListPresenterItem item );
bool ProcessDoubleClick( );
/// <summary>
/// The bool result is delivered through a Task so the caller can await it.
/// </summary>
Task< bool >ProcessSelectionChanged( LanraVia.Db.Selection selection );
}
public interface ITreeItemsSort
{
string InternalSortName
{get;
}
}
}

namespace QvxCloudShared.Usb
{
/// <summary>
/// Delivers two separate lists of GPS providers: the current providers and those that were closed.
/// </summary>
public delegate void DeviceListChangedDelegate( List< LanraVia.Gps.IGpsDataProvider >providers, List<
LanraVia.Gps.IGpsDataProvider >closed );
/// <summary>
/// Carries a busy flag and a name.
/// </summary>
public delegate void DeviceListChangingDelegate( bool busy, string name );
}
