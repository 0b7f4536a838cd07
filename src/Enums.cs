/*
 * Declares the int-backed enums shared across the app: codes for the native platform, ad, Facebook
 * and Google Play wrappers, and the app's own star, planet, filter and flight-state types.
 * UIManager.SetLanguage walks several of them with Enum.GetValues and builds each translation key
 * as the enum name, a dot and the member name, so renaming a member changes the key it is shown
 * under. The classification enums are single-bit flags that end in a MaxValue member, which those
 * lookups skip. UIManager.UpdateFlightMode reads GalaxyState to decide which controls are shown.
 */
using System;

/// <summary>
/// Yes is 0 and No is 1, so a default or zeroed AN_Bool reads as Yes.
/// </summary>
public enum AN_Bool : int
{
	Yes = 0,
	No = 1,
}

public enum AN_CameraCaptureType : int
{
	Thumbnail = 0,
	FullSizePhoto = 1,
}

public enum AN_InAppType : int
{
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2,
}

public enum AN_LicenseRequestResult : int
{
	RESULT_LICENSED = 0,
	RESULT_RETRY = 1,
	RESULT_NOT_LICENSED = 2,
	ERROR_CHECK_IN_PROGRESS = 3,
	ERROR_INVALID_PACKAGE_NAME = 4,
	ERROR_INVALID_PUBLIC_KEY = 5,
	ERROR_MISSING_PERMISSION = 6,
	ERROR_NON_MATCHING_UID = 7,
	ERROR_NOT_MARKET_MANAGED = 8,
	ERROR_UNKNOWN = 9,
}

/// <summary>
/// Denied is -1, not a positive number, so a grant is recognised only by an exact test against 0.
/// </summary>
public enum AN_PermissionState : int
{
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1,
}

public enum AN_PlusBtnAnnotation : int
{
	ANNOTATION_NONE = 0,
	ANNOTATION_BUBBLE = 1,
	ANNOTATION_INLINE = 2,
}

public enum AN_PlusBtnSize : int
{
	SIZE_SMALL = 0,
	SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
	SIZE_STANDARD = 3,
}

public enum AN_PushNotificationService : int
{
	Google = 0,
	OneSignal = 1,
	Parse = 2,
}

/// <summary>
/// Numbered from 1, so 0 names no event type.
/// </summary>
public enum AN_SoomlaEventType : int
{
	SOOMLA_EVENT_STARTED = 1,
	SOOMLA_EVENT_FINISHED = 2,
	SOOMLA_EVENT_CNACELED = 3,
	SOOMLA_EVENT_FAILED = 4,
}

public enum AN_SoomlaSocialProvider : int
{
	FACEBOOK = 1,
	TWITTER = 2,
	GOOGLE = 3,
	INSTAGRAM = 4,
}

public enum ActionType : int
{
	FlyToSystem = 0,
	FlyToStar = 1,
	FlyToPlanet = 2,
	ZoomOut = 3,
}

/// <summary>
/// RESULT_OK is -1 and RESULT_CANCELED is 0, so a zero result code means cancelled, not success.
/// </summary>
public enum AdroidActivityResultCodes : int
{
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
}

public enum AndroidCameraImageFormat : int
{
	JPG = 0,
	PNG = 1,
}

public enum AndroidDialogResult : int
{
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5,
}

/// <summary>
/// Months count from zero: JANUARY is 0 and DECEMBER is 11, so a 1-based month number must be
/// reduced by one before the cast.
/// </summary>
public enum AndroidMonth : int
{
	JANUARY = 0,
	FEBRUARY = 1,
	MARCH = 2,
	APRIL = 3,
	MAY = 4,
	JUNE = 5,
	JULY = 6,
	AUGUST = 7,
	SEPTEMBER = 8,
	OCTOBER = 9,
	NOVEMBER = 10,
	DECEMBER = 11,
}

public enum AppAdType : int
{
	Default = 0,
	SolarExplorer = 1,
}

public enum CompilationDefs : int
{
	AdmobAds = 0,
	ChartboostAds = 1,
	MillennialAds = 2,
	GoogleScores = 3,
	AmazonScores = 4,
}

public enum FB_AppRequestState : int
{
	Pending = 0,
	Deleted = 1,
}

public enum FB_Gender : int
{
	Male = 1,
	Female = 2,
}

public enum FB_HttpMethod : int
{
	GET = 0,
	POST = 1,
	DELETE = 2,
}

public enum FB_PermissionStatus : int
{
	Granted = 0,
	Declined = 1,
}

public enum FB_ProfileImageSize : int
{
	large = 0,
	normal = 1,
	small = 2,
	square = 3,
}

public enum FB_RequestActionType : int
{
	Send = 0,
	AskFor = 1,
	Turn = 2,
	Undefined = 3,
}

public enum FilterActionType : int
{
	Open = 0,
	Save = 1,
}

/// <summary>
/// Planet and Star are separate bits, so 3 means both. SetLanguage gives each member its own label,
/// and the combined value 3 has no entry in UIManager.filterFor.
/// </summary>
[Flags]
public enum FilterFor : int
{
	Planet = 1,
	Star = 2,
}

/// <summary>
/// Numbering starts at 1, so a default 0 is not a preset. SetLanguage keys UIManager.filterPresets
/// by these numbers.
/// </summary>
public enum FilterPreset : int
{
	NewPlanets = 1,
	PlanetsByName = 2,
	PlanetsByDiscovery = 3,
	KeplerPlanets = 4,
	StarsByName = 5,
	StarsByNoOfPlanets = 6,
	PossiblyEarthLike = 7,
}

/// <summary>
/// Numbered from 1, so a zeroed GADBannerSize is not a named size.
/// </summary>
public enum GADBannerSize : int
{
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5,
}

public enum GADInAppResolution : int
{
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3,
}

public enum GPAchievementState : int
{
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2,
}

public enum GPAchievementType : int
{
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1,
}

/// <summary>
/// Members are declared from ALL_TIME down but numbered up from TODAY at 0, so Enum.GetValues,
/// which orders by value, yields TODAY, WEEK, ALL_TIME.
/// </summary>
public enum GPBoardTimeSpan : int
{
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0,
}

public enum GPCollectionType : int
{
	GLOBAL = 0,
	FRIENDS = 1,
}

public enum GPConnectionState : int
{
	STATE_UNCONFIGURED = 0,
	STATE_DISCONNECTED = 1,
	STATE_CONNECTING = 2,
	STATE_CONNECTED = 3,
}

public enum GPGameRequestType : int
{
	TYPE_GIFT = 1,
	TYPE_WISH = 2,
}

public enum GPLogLevel : int
{
	VERBOSE = 0,
	INFO = 1,
	WARNING = 2,
	ERROR = 3,
}

/// <summary>
/// Codes are not contiguous: 8 to 13 are absent, and the write-state codes sit at 2000 to 2003. A
/// cast from an unlisted int therefore gives a value with no name.
/// </summary>
public enum GP_AppStateStatusCodes : int
{
	STATUS_OK = 0,
	STATUS_INTERNAL_ERROR = 1,
	STATUS_CLIENT_RECONNECT_REQUIRED = 2,
	STATUS_NETWORK_ERROR_STALE_DATA = 3,
	STATUS_NETWORK_ERROR_NO_DATA = 4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED = 5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED = 6,
	STATUS_DEVELOPER_ERROR = 7,
	STATUS_INTERRUPTED = 14,
	STATUS_TIMEOUT = 15,
	STATUS_WRITE_OUT_OF_DATE_VERSION = 2000,
	STATUS_WRITE_SIZE_EXCEEDED = 2001,
	STATUS_STATE_KEY_NOT_FOUND = 2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED = 2003,
}

/// <summary>
/// Order of a flight in and back out. GalaxyManager.state holds it.
/// </summary>
public enum GalaxyState : int
{
	Starfield = 0,
	TravellingToSystem = 1,
	ArrivingAtSystem = 2,
	ArrivedAtSystem = 3,
	EnteringSystem = 4,
	/// <summary>
	/// This is the only state in which UIManager.UpdateFlightMode can show the home button or the
	/// flight controls. Every other member hides them.
	/// </summary>
	InSystem = 5,
	LeavingSystem = 6,
	DepartingSystem = 7,
}

/// <summary>
/// LY values are divided down to parsecs by ImportData.StrToFloat. Deg and Hrs tell how a right
/// ascension or declination column is written.
/// </summary>
public enum ImportUnits : int
{
	None = 0,
	PC = 1,
	LY = 2,
	Deg = 3,
	Hrs = 4,
}

public enum InfoPage : int
{
	System = 0,
}

public enum NativeAPITarget : int
{
	GooglePlay = 0,
	/// <summary>
	/// UIManager.UpdateUnlocks turns Dropbox import off for this target.
	/// </summary>
	Amazon = 1,
}

public enum NativeAPIVersionType : int
{
	IAP = 0,
	/// <summary>
	/// Full makes UIManager.UpdateUnlocks set isPlanetsUnlocked. IAP and SD leave it as it was.
	/// </summary>
	Full = 1,
	SD = 2,
}

/// <summary>
/// Single bits, so a filter holds any set of them. No member is 0, and MaxValue is the bit after
/// the last real member, so every real member together is MaxValue - 1.
/// </summary>
[Flags]
public enum PlanetAtmosClass : int
{
	MetalsRich = 1,
	HydrogenRich = 2,
	NoAtmosphere = 4,
	Undefined = 8,
	/// <summary>
	/// Worked case: 1 + 2 + 4 + 8 = 15, one less than 16. SetLanguage skips MaxValue, so it never
	/// gets a label.
	/// </summary>
	MaxValue = 16,
}

/// <summary>
/// Single bits, as PlanetAtmosClass.
/// </summary>
[Flags]
public enum PlanetCompClass : int
{
	Gas = 1,
	RockyIron = 2,
	RockyWater = 4,
	WaterGas = 8,
	Iron = 16,
	Undefined = 32,
	MaxValue = 64,
}

/// <summary>
/// Single bits, as PlanetAtmosClass.
/// </summary>
[Flags]
public enum PlanetDiscMethod : int
{
	Transit = 1,
	RadialVelocity = 2,
	MicroLensing = 4,
	Imaging = 8,
	PulsarTiming = 16,
	TTV = 32,
	Astrometry = 64,
	Undefined = 128,
	MaxValue = 256,
}

/// <summary>
/// Sequential indices from 0 to 44, not flags. Inserting a member renumbers every member after it.
/// </summary>
public enum PlanetField : int
{
	Name = 0,
	TempClass = 1,
	MassClass = 2,
	CompClass = 3,
	AtmosClass = 4,
	HabClass = 5,
	MinMass = 6,
	Mass = 7,
	MaxMass = 8,
	Radius = 9,
	Density = 10,
	Gravity = 11,
	EscVelocity = 12,
	SolarFluxMin = 13,
	SolarFlux = 14,
	SolarFluxMax = 15,
	TempEqMin = 16,
	TempEq = 17,
	TempEqMax = 18,
	TempSurfMin = 19,
	TempSurf = 20,
	TempSurfMax = 21,
	SurfacePressure = 22,
	Mag = 23,
	ApparentSize = 24,
	Period = 25,
	SemiMajorAxis = 26,
	Ecc = 27,
	MeanDist = 28,
	Inc = 29,
	Omega = 30,
	HabZoneDist = 31,
	HabZoneComp = 32,
	HabZoneAtmos = 33,
	HabZoneI = 34,
	HabPrimary = 35,
	ESIInternal = 36,
	ESISurface = 37,
	ESI = 38,
	HabCat = 39,
	IsHabitable = 40,
	IsMoonHabitable = 41,
	IsConfirmed = 42,
	DiscYear = 43,
	DiscMethod = 44,
}

/// <summary>
/// SetLanguage builds UIManager.planetFilterSort from every member, so a new member appears there
/// once a PlanetFilterSort.&lt;name&gt; translation exists.
/// </summary>
public enum PlanetFilterSort : int
{
	PlanetCls = 0,
}

/// <summary>
/// Single bits, as PlanetAtmosClass.
/// </summary>
[Flags]
public enum PlanetHabClass : int
{
	Hypopsychroplanet = 1,
	Psychroplanet = 2,
	Mesoplanet = 4,
	Thermoplanet = 8,
	Hyperthermoplanet = 16,
	NonHabitable = 32,
	Undefined = 64,
	MaxValue = 128,
}

/// <summary>
/// Single bits, as PlanetAtmosClass.
/// </summary>
[Flags]
public enum PlanetMassClass : int
{
	Mercurian = 1,
	Subterran = 2,
	Terran = 4,
	Superterran = 8,
	Jovian = 16,
	Neptunian = 32,
	Undefined = 64,
	MaxValue = 128,
}

/// <summary>
/// Single bits, as PlanetAtmosClass.
/// </summary>
[Flags]
public enum PlanetTempClass : int
{
	Hot = 1,
	Warm = 2,
	Cold = 4,
	Undefined = 8,
	MaxValue = 16,
}

/// <summary>
/// One bit for each value that a row or Predefine really gave, so a value of 0 can be told from
/// a missing one. period is lower-case, as its caller spells it.
/// </summary>
[Flags]
public enum PlanetValueSet : int
{
	TempClass = 1,
	MassClass = 2,
	HabClass = 4,
	AtmosClass = 8,
	CompClass = 16,
	Mass = 32,
	Radius = 64,
	TempSurf = 128,
	period = 256,
	SemiMajorAxis = 512,
	Ecc = 1024,
	Inc = 2048,
	Omega = 4096,
}

public enum SimSpeed : int
{
	Realtime = 0,
}

/// <summary>
/// Single bits, as PlanetAtmosClass. The class is the first letter of the spectral type.
/// </summary>
[Flags]
public enum StarClass : int
{
	A = 1,
	B = 2,
	F = 4,
	G = 8,
	K = 16,
	M = 32,
	Other = 64,
	Undefined = 128,
	MaxValue = 256,
}

/// <summary>
/// Sequential indices from 0 to 18, not flags. Inserting a member shifts every later value.
/// </summary>
public enum StarField : int
{
	Name = 0,
	Constellation = 1,
	Spectrum = 2,
	Mass = 3,
	Radius = 4,
	Temp = 5,
	Luminosity = 6,
	Metallicity = 7,
	Age = 8,
	ApparentMag = 9,
	Dist = 10,
	RA = 11,
	Dec = 12,
	PlanetMag = 13,
	PlanetSize = 14,
	PlanetCount = 15,
	HabPlanetCount = 16,
	HabZoneMin = 17,
	HabZoneMax = 18,
}

/// <summary>
/// Like PlanetFilterSort: each member becomes an entry in UIManager.starFilterSort under the key
/// StarFilterSort.&lt;name&gt;.
/// </summary>
public enum StarFilterSort : int
{
	StarCls = 0,
}
