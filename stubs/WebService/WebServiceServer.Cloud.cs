// Stand-in for the vendor's web API (see WebServiceServer.cs): the catalogue, family and pipe-definition
// endpoints the cloud-services part (030) calls, each answer computed from the files under data/catalog,
// data/family and data/pipedefinition and from the request's parameters.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RalneFen.Stubs.WebService
{
    public partial class WebServiceServer
    {
        partial void RegisterCloudRoutes()
        {
            m_routes["api/catalog/getpipesystemsnv"] = GetPipeSystemsNV;
            m_routes["api/family/getfamilycontainer4productid"] = r => GetFamilyContainerForProduct(r, false);
            m_routes["api/family/getfamilycontainerwithlookup4productid"] = r => GetFamilyContainerForProduct(r, true);
            m_routes["api/pipedefinition/getpipedefinitionsetting"] = GetPipeDefinitionSetting;
            m_routes["api/catalog/getpipesystemsdefinition"] = GetPipeSystemsDefinition;
            m_routes["api/catalog/getclabpipetypedefinitions"] = GetClabPipeTypeDefinitions;
            m_routes["api/catalog/getdisciplinedict"] = GetDisciplineDict;
            m_routes["api/catalog/getfamilyprerotations"] = r => FamilyValues("familyprerotations.json", r);
            m_routes["api/catalog/getfamilymirroring"] = r => FamilyValues("familymirroring.json", r);
            m_routes["api/family/getarticlecount4family"] = GetArticleCountForFamily;
            m_routes["api/family/getfamilycontainers4family"] = GetFamilyContainersForFamily;
        }

        // The container packages of a family in the blob store: content/<version>/[<STD>/]containers/<family>.zip,
        // then <family>_0002.zip ... one per page, for the first Revit version that has them.
        private string[] FamilyPackages(Request request, out string version)
        {
            string family = request.Rest.Split('|')[0];
            string standard = string.IsNullOrEmpty(request.Get("STD")) ? string.Empty : request.Get("STD");
            string content = Path.Combine(DataFolder, "blob", "ralnefen2014", "content");
            version = null;
            if (family.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !Directory.Exists(content))
            {
                return new string[0];
            }
            foreach (string versionFolder in Directory.GetDirectories(content).OrderByDescending(f => f))
            {
                string folder = Path.Combine(versionFolder, standard, "containers");
                string[] packages = Directory.Exists(folder)
                    ? Directory.GetFiles(folder, family + "*.zip").Where(f => Path.GetFileNameWithoutExtension(f) == family || Path.GetFileNameWithoutExtension(f).StartsWith(family + "_")).OrderBy(f => f).ToArray()
                    : new string[0];
                if (packages.Length > 0)
                {
                    version = Path.GetFileName(versionFolder);
                    return packages;
                }
            }
            return new string[0];
        }

        // api/family/getarticlecount4family/<family>|LANG=..[|STD=..]: the number of containers (FC entries of the
        // packages' indexes) of the family, keyed by its file name.
        private Response GetArticleCountForFamily(Request request)
        {
            string version;
            string[] packages = FamilyPackages(request, out version);
            int count = 0;
            foreach (string package in packages)
            {
                using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(package))
                using (Stream index = zip.GetEntry("RalneFen.MEP.Library.xml")?.Open() ?? Stream.Null)
                {
                    count += index == Stream.Null ? 0 : System.Xml.Linq.XDocument.Load(index).Descendants("FC").Count();
                }
            }
            return Response.Json(new System.Collections.Generic.Dictionary<string, int> { [request.Rest.Split('|')[0] + ".rfa"] = count });
        }

        // api/family/getfamilycontainers4family/<family>|PAGE=n|PS=..[|FU=1]|LANG=..[|STD=..]: the blob URL of the
        // n-th package (pages from 1; a family of one page is asked as page 0), its version folder written as 2014
        // for the client to fill in.
        private Response GetFamilyContainersForFamily(Request request)
        {
            string version;
            string[] packages = FamilyPackages(request, out version);
            int page;
            int.TryParse(request.Get("PAGE"), out page);
            page = Math.Max(page, 1);
            var answer = new System.Collections.Generic.Dictionary<string, string>();
            if (page >= 1 && page <= packages.Length)
            {
                string relative = packages[page - 1].Substring(DataFolder.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
                answer[request.Rest.Split('|')[0] + ".rfa"] = request.Self + relative.Replace($"/content/{version}/", "/content/2014/");
            }
            return Response.Json(answer);
        }

        // api/catalog/getpipesystemsnv/<forRevitOnly>|LANG=xx[|STD=..]: the pipe systems as name (code) and
        // value (description in LANG); "1" keeps the Revit ones only; STD keeps those of that standard
        // (a system with no standards belongs to every standard).
        private Response GetPipeSystemsNV(Request request)
        {
            bool revitOnly = request.Rest.Split('|')[0] == "1";
            string standard = request.Get("STD");
            JArray systems = JArray.Parse(ReadData(Path.Combine("catalog", "pipesystems.json")) ?? "[]");
            return Response.Json(systems
                .Where(system => !revitOnly || (bool)system["RevitOnly"])
                .Where(system => OfStandard(system, standard))
                .Select(system => new { Name = (string)system["Code"], StringValue = Describe(system["Description"], request.Get("LANG")) }));
        }

        // api/catalog/getfamilyprerotations/<family or ->, getfamilymirroring/<family or ->: family name -> "x;y;z"
        // (degrees, or mirror flags) for every family ("-") or for the one asked (empty when it has none).
        private Response FamilyValues(string fileName, Request request)
        {
            JObject values = JObject.Parse(ReadData(Path.Combine("catalog", fileName)) ?? "{}");
            return Response.JsonText(request.Rest == "-" || request.Rest == string.Empty
                ? values.ToString(Formatting.None)
                : new JObject(values.Properties().Where(p => p.Name.Equals(request.Rest, StringComparison.OrdinalIgnoreCase))).ToString(Formatting.None));
        }

        // api/catalog/getpipesystemsdefinition/PSC=<codes;..|->|LANG=..[|dc=<disciplines;..>|FORREVIT=1|STD=..]: the
        // definitions of those pipe systems (all for "-"), of those disciplines, Revit ones only, of that standard.
        private Response GetPipeSystemsDefinition(Request request)
        {
            string[] codes = (request.Get("PSC") ?? "-") == "-" ? null : request.Get("PSC").Split(';');
            string[] disciplines = string.IsNullOrEmpty(request.Get("dc")) ? null : request.Get("dc").Split(';');
            string standard = request.Get("STD");
            JArray systems = JArray.Parse(ReadData(Path.Combine("catalog", "pipesystems.json")) ?? "[]");
            return Response.Json(systems
                .Where(system => codes == null || codes.Contains((string)system["Code"]))
                .Where(system => disciplines == null || disciplines.Contains((string)system["Discipline"]))
                .Where(system => request.Get("FORREVIT") != "1" || (bool)system["RevitOnly"])
                .Where(system => OfStandard(system, standard))
                .ToDictionary(system => (string)system["Code"], system => new
                {
                    PipeSystemOrigin = 1, // Autosys: the catalogue's systems
                    Code = (string)system["Code"],
                    Name = Describe(system["Description"], request.Get("LANG")),
                    MepCurveInt = (int)system["MepCurveInt"],
                    Category = (string)system["Category"],
                    Shape = (string)system["Shape"],
                    NlSfb = (string)system["NlSfb"],
                    Description = Describe(system["Description"], request.Get("LANG")),
                }));
        }

        private static bool OfStandard(JToken item, string standard)
        {
            return string.IsNullOrEmpty(standard) || !item["Standards"].Any() || item["Standards"].Any(s => standard.Equals((string)s, StringComparison.OrdinalIgnoreCase));
        }

        // api/catalog/getclabpipetypedefinitions/BRD=..|LANG=..[|STD=..]: the brand's own pipe types
        // (catalog/clabpipetypes.json) as pipe system definitions; none for a brand without them.
        private Response GetClabPipeTypeDefinitions(Request request)
        {
            JObject brands = JObject.Parse(ReadData(Path.Combine("catalog", "clabpipetypes.json")) ?? "{}");
            JToken types = brands.Properties().FirstOrDefault(p => p.Name.Equals(request.Get("BRD"), StringComparison.OrdinalIgnoreCase))?.Value ?? new JArray();
            return Response.Json(types.Where(type => OfStandard(type, request.Get("STD"))).ToDictionary(type => (string)type["Code"], type => new
            {
                PipeSystemOrigin = 2, // Clab: the brand's own pipe types
                Code = (string)type["System"],
                Name = Describe(type["Description"], request.Get("LANG")),
                Manufacturer = request.Get("BRD"),
                Description = Describe(type["Description"], request.Get("LANG")),
            }));
        }

        // api/catalog/getdisciplinedict/LANG=..[|STD=..]: discipline code -> name in LANG, of that standard.
        private Response GetDisciplineDict(Request request)
        {
            JArray disciplines = JArray.Parse(ReadData(Path.Combine("catalog", "disciplines.json")) ?? "[]");
            return Response.Json(disciplines.Where(d => OfStandard(d, request.Get("STD")))
                .ToDictionary(d => (string)d["Code"], d => Describe(d["Description"], request.Get("LANG"))));
        }

        private static string Describe(JToken descriptions, string language)
        {
            string twoLetters = (language ?? "en").Split('-')[0];
            return (string)(descriptions[twoLetters] ?? descriptions["en"]);
        }

        // api/family/getfamilycontainer[withlookup]4productid/LANG=..|BRD=..|PID=..|RVT=..[|STD=..]: the family
        // container of the product (family/products/<PID>.json) for a brand it is sold under, in that culture
        // and standard, its path for that Revit version; with lookup, the lookup table it reads
        // (family/lookuptables/<name>.csv), its file name and date.
        private Response GetFamilyContainerForProduct(Request request, bool withLookup)
        {
            string productId = request.Get("PID") ?? string.Empty;
            string text = productId.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 ? ReadData(Path.Combine("family", "products", productId + ".json")) : null;
            JObject product = text == null ? null : JObject.Parse(text);
            if (product == null || !product["Brands"].Any(b => ((string)b).Equals(request.Get("BRD"), StringComparison.OrdinalIgnoreCase)))
            {
                return Response.Text(404, $"No family container for product {productId}");
            }
            JObject container = (JObject)product["FamilyContainer"];
            container["Culture"] = request.Get("LANG");
            container["StandardName"] = request.Get("STD") ?? string.Empty;
            container["Path"] = ((string)container["Path"]).Replace("%rvtversion%", request.Get("RVT"));
            if (!withLookup)
            {
                return Response.JsonText(container.ToString(Formatting.None));
            }
            string lookupPath = Path.Combine(DataFolder, "family", "lookuptables", (string)product["LookupTable"] + ".csv");
            bool hasLookup = product["LookupTable"] != null && File.Exists(lookupPath);
            return Response.Json(new
            {
                FamilyContainer = container,
                LookupData = hasLookup ? File.ReadAllText(lookupPath) : null,
                LookupFileName = hasLookup ? Path.GetFileName(lookupPath) : null,
                LookupDateTime = hasLookup ? File.GetLastWriteTime(lookupPath) : (DateTime?)null,
            });
        }

        // POST api/pipedefinition/getpipedefinitionsetting/ with PipeDefinitionSettingParams: the pipe definition
        // of that style, manufacturer and material (pipedefinition/definitions.json) as the pipe type it names,
        // with the sizes of its piping standard, sent as a JSON string.
        private Response GetPipeDefinitionSetting(Request request)
        {
            JObject parameters = JObject.Parse(request.Body);
            JArray definitions = JArray.Parse(ReadData(Path.Combine("pipedefinition", "definitions.json")) ?? "[]");
            JToken definition = definitions.FirstOrDefault(d => new[] { "style", "manufacturerCode", "materialCode" }
                .All(key => string.Equals((string)d[key], (string)parameters[key], StringComparison.OrdinalIgnoreCase)));
            if (definition == null)
            {
                return Response.Text(404, "No pipe definition for this manufacturer and material");
            }
            // pipingStandard is the PipingStandards enum (None 0, ISO 1, ANSI 2, BSP 4); None keeps every size
            int pipingStandard = (int?)parameters["pipingStandard"] ?? 0;
            string[] standardNames = { "ISO", "ANSI", "BSP" };
            string[] wanted = standardNames.Where((name, index) => (pipingStandard & (1 << index)) != 0).ToArray();
            JObject setting = new JObject
            {
                ["PipeTypeName"] = parameters["pipeTypeName"],
                ["Description"] = parameters["Description"],
                ["Shape"] = definition["shape"],
                ["Segment"] = definition["Segment"],
                ["ConnectionMethod"] = definition["ConnectionMethod"],
                ["RevitVersion"] = parameters["revitVersion"],
                ["Sizes"] = new JArray(definition["Sizes"].Where(size => wanted.Length == 0 || size["Standards"].Any(s => wanted.Contains((string)s)))
                    .Select(size => new JObject { ["DN"] = size["DN"], ["OD"] = size["OD"], ["ID"] = size["ID"] })),
            };
            return Response.Json(setting.ToString(Formatting.None));
        }
    }
}
