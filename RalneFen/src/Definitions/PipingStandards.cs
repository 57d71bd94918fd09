/*
 * Declares piping standard and pipe system origin codes, plus a struct bundling pipe definition
 * settings as public fields.
 */
namespace RalneFen.Definitions
{
    public enum PipingStandards
    {
        None = 0,
        ISO = 1,
        ANSI = 2,
        BSP = 4
    }


    /// <summary>
    /// C026 is declared first but is 26; Fixed is 0, so a default PipeSystemOrigin is Fixed.
    /// </summary>
    public enum PipeSystemOrigin {
        C026 = 26,
        Fixed = 0,
        Autosys = 1,
        Clab = 2
    }


    /// <summary>
    /// Being a struct, assigning or passing it copies every field, so changing a copy leaves the
    /// caller's instance alone; a default instance has null strings, zero numbers, false flags and
    /// pipingStandard None.
    /// </summary>
    public struct PipeDefinitionSettingParams {
        public string style;
        public string pipeTypeName;
        public int mepCurveInt;
        public string manufacturerCode;
        public string manufacturerDescr;
        public string materialCode;
        public string ConnectionMethodCode;
        public string productLine;
        public string EtimSeries;
        public string productType;
        public string securityToken;
        public string language;
        public int etimKeur;
        public string revitVersion;
        public bool isFixed;
        public string Description;
        public string fileName;
        public string shape;
        public string explanation;
        public string standardName;
        public bool forceRebuild;
        public string bimstatus;
        public PipingStandards pipingStandard;
        public string EtimFilter;
    }
}
