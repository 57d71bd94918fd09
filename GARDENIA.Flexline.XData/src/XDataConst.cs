/*
 * Shared string constants: the two application-name prefixes and the separator and list-marker
 * labels.
 */
namespace GARDENIA.Flexline.XData
{
	internal class XDataConst
	{
		protected internal const string _APPNAME = "GARDENIA.Flexline";
		protected internal const string _TL_APPNAME = "Obsatia.Technics";

		internal const string SEPARATOR_0 = ":=";
		internal const string SEPARATOR_TL = ":>";
		internal const string _START_STRINGLIST_LABEL = ":=StringList";
		internal const string _END_LIST_LABEL = ":=EndList";
	}
}
