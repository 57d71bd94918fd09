namespace GARDENIA.Flexline.XData
{
	/// <summary>
	/// Base class for all XData constants regarding the physical parts.
	/// </summary>
	internal class PartXDataConst
	{
		/// <summary>
		/// Supercomache (zelfde als _APPNAME_PART alleen zonder de extensie ".Part")
		/// </summary>
		internal const string _APPNAME = "GARDENIA.Flexline";

		/// <summary>
		/// The application name for the part xdata.
		/// </summary>
		internal const string _APPNAME_PART = _APPNAME + ".Part";

		/// <summary>
		/// The application name for the block xdata which is used to describe realistic block content items.
		/// This xdata is added to each realistic schedule item.
		/// </summary>
		internal const string _APPNAME_BLOCK = _APPNAME + ".Block";

		/// <summary>
		/// The application name for the connection point of each part.
		/// </summary>
		internal const string _APPNAME_CONN = _APPNAME + ".Conn";

		/// <summary>
		/// The application name of the pipesystem a part stands in for part xdata.
		/// </summary>
		internal const string _APPNAME_PIPESYSTEM = _APPNAME + ".PipeSys";

		/// <summary>
		/// The extension of the application name which describes the display parameter of a line part.
		/// </summary>
		internal const string _APPNAME_DISPPARM_EXT = ".DP"; 

		/// <summary>
		/// The extension of the application name which describes the annotation parameter of a part displayed in a detail, plan or elevation.
		/// </summary>
		internal const string _APPNAME_ANNOPARM_EXT = ".AP"; 

		/// <summary>
		/// The application name for the display parameter of a line part.
		/// </summary>
		internal const string _APPNAME_DISPPARM = _APPNAME + _APPNAME_DISPPARM_EXT;

		/// <summary>
		/// The application name for the annotation parameter of a part displayed in a detail, plan or elevation.
		/// </summary>
		internal const string _APPNAME_ANNOPARM = _APPNAME + _APPNAME_ANNOPARM_EXT;

		/// <summary>
		/// The application name for the radiator specific data.
		/// </summary>
		internal const string _APPNAME_RADIATOR = _APPNAME + ".Radiator";

		/// <summary>
		/// The application name for the pump specific data.
		/// </summary>
		internal const string _APPNAME_PUMP = _APPNAME + ".Pomp";

		/// <summary>
		/// Technolines supercomache (zelfde als _TL_APPNAME_PART alleen zonder de extensie ".Part")
		/// </summary>
		internal const string _TL_APPNAME = "Obsatia.Technics";

		/// <summary>
		/// The application name for the part xdata.
		/// </summary>
		internal const string _TL_APPNAME_PART = _TL_APPNAME + ".Part";

		/// <summary>
		/// The application name for the block xdata which is used to describe realistic block content items.
		/// This xdata is added to each realistic schedule item.
		/// </summary>
		internal const string _TL_APPNAME_BLOCK = _TL_APPNAME + ".Block";

		/// <summary>
		/// The application name for the connection point of each part.
		/// </summary>
		internal const string _TL_APPNAME_CONN = _TL_APPNAME + ".Conn";

		/// <summary>
		/// The application name of the pipesystem a part stands in for part xdata.
		/// </summary>
		internal const string _TL_APPNAME_PIPESYSTEM = _TL_APPNAME + ".PipeSys";

		/// <summary>
		/// The extension of the application name which describes the display parameter of a line part.
		/// </summary>
		internal const string _TL_APPNAME_DISPPARM_EXT = ".DP";

		/// <summary>
		/// The extension of the application name which describes the annotation parameter of a part displayed in a detail, plan or elevation.
		/// </summary>
		internal const string _TL_APPNAME_ANNOPARM_EXT = ".AP";

		/// <summary>
		/// The application name for the display parameter of a line part.
		/// </summary>
		internal const string _TL_APPNAME_DISPPARM = _TL_APPNAME + _TL_APPNAME_DISPPARM_EXT;

		/// <summary>
		/// The application name for the annotation parameter of a part displayed in a detail, plan or elevation.
		/// </summary>
		internal const string _TL_APPNAME_ANNOPARM = _TL_APPNAME + _TL_APPNAME_ANNOPARM_EXT;

		/// <summary>
		/// The application name for the radiator specific data.
		/// </summary>
		internal const string _TL_APPNAME_RADIATOR = _TL_APPNAME + ".Radiator";

		/// <summary>
		/// The application name for the pump specific data.
		/// </summary>
		internal const string _TL_APPNAME_PUMP = _TL_APPNAME + ".Pomp";

	}
}
