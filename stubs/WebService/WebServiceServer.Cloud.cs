// Stand-in for the vendor's web API (see WebServiceServer.cs): the catalogue, family, pipe-definition and
// solution endpoints the cloud-services part (RalneFen.CloudServices) calls, each answer computed from the files under data/catalog,
// data/family, data/pipedefinition and data/blob and from the request's parameters. It has no solver: a solution
// request comes back as its own graph with the parts' family containers looked up.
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
            m_routes["api/solutions"] = GetSolutionResult;
            m_routes["api/catalog/getmodelingstandardsdict"] = GetModelingStandardsDict;
            m_routes["api/catalog/getpipematerialsnv"] = r => Response.Json(PipeDefinitions(null).Select(d => (string)d["materialCode"]).Distinct().Select(code => new { Name = code, StringValue = code }));
            m_routes["api/catalog/getpipedefinitionsnv"] = r => Response.Json(PipeDefinitions(r.Rest).Select(d => new { Name = (string)d["Segment"], StringValue = (string)d["Segment"] }));
            m_routes["api/family/getrvtfamilybyid"] = r => RvtFamily("Id", r.Rest);
            m_routes["api/family/getrvtfamilybycode"] = r => RvtFamily("Code", r.Rest);
            m_routes["api/family/getrvtfamilybyname"] = r => RvtFamily("FamilyName", r.Rest);
            m_routes["api/family/getfamilycontainer4part"] = r => GetFamilyContainerForProduct(r, false);
            m_routes["api/family/getpart4partid"] = GetPartForPartId;
            m_routes["api/family/getfamilyconfiguration"] = GetFamilyConfiguration;
            m_routes["api/catalog/getetimvaluedescription"] = GetEtimValueDescription;
            m_routes["api/catalog/getpipesystemswithshape"] = r => Response.Json(PipeSystems(r).ToDictionary(system => (string)system["Code"], system => (string)system["Shape"]));
            m_routes["api/family/fillfamilycontainers"] = FillFamilyContainers;
            m_routes["api/catalog/getpipedefinitionsdict"] = GetPipeDefinitionsDict;
            m_routes["api/catalog/getpipesettingsdefinition"] = GetPipeSettingsDefinition;
            // LANG=..[|STD=..]: the catalogue's mapping tables (C005/R188 family mapping, overrides, parameter links,
            // connection methods, nested families, manufacturers, node implementations, materials, standards and
            // translations) as a DataSet, table name -> rows; the client selects culture and standard in them itself
            m_routes["api/catalog/getcomponentpartmapping"] = r => DataFile(Path.Combine("catalog", "componentpartmapping.json"));
            m_routes["api/catalog/getrgbforral"] = r => JObject.Parse(ReadData(Path.Combine("catalog", "ral.json")) ?? "{}")[r.Get("RAL") ?? string.Empty] is JToken rgb
                ? Response.Json((string)rgb) : Response.Text(404, $"No RAL {r.Get("RAL")}");
        }

        // api/catalog/getpipedefinitionsdict/SC=<standardization>|LANG=..[|STD=..]: pipe definition code -> the name
        // of its pipe system in LANG and that system's MEP curve number (catalog/pipedefinitioncodes.json: the
        // definitions of each standardization code and their systems in catalog/pipesystems.json).
        private Response GetPipeDefinitionsDict(Request request)
        {
            JArray codes = JArray.Parse(ReadData(Path.Combine("catalog", "pipedefinitioncodes.json")) ?? "[]");
            JArray systems = JArray.Parse(ReadData(Path.Combine("catalog", "pipesystems.json")) ?? "[]");
            var answer = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.KeyValuePair<string, int>>();
            foreach (JToken code in codes.Where(c => c["Standardizations"].Any(sc => ((string)sc).Equals(request.Get("SC"), StringComparison.OrdinalIgnoreCase))))
            {
                JToken system = systems.FirstOrDefault(ps => (string)ps["Code"] == (string)code["System"] && OfStandard(ps, request.Get("STD")));
                if (system != null)
                {
                    answer[(string)code["Code"]] = new System.Collections.Generic.KeyValuePair<string, int>(Describe(system["Description"], request.Get("LANG")), (int)system["MepCurveInt"]);
                }
            }
            return Response.Json(answer);
        }

        // api/catalog/getpipesettingsdefinition/BRD=..|LANG=..|SHP=<shape>|PSC=<codes;..>|OVR=0/1[|STD=..]/: pipe system
        // code -> the blob URL of the brand's pipe settings definition of that system and shape
        // (blob/ralnefen2014/pipesettings/<BRD>/<code>_<shape>.json); codes without one are left out.
        private Response GetPipeSettingsDefinition(Request request)
        {
            string brand = request.Get("BRD") ?? string.Empty;
            var answer = new System.Collections.Generic.Dictionary<string, string>();
            foreach (string code in (request.Get("PSC") ?? string.Empty).Split(';').Where(c => c.Length > 0 && (brand + c).IndexOfAny(Path.GetInvalidFileNameChars()) < 0))
            {
                string relative = $"blob/ralnefen2014/pipesettings/{brand}/{code}_{request.Get("SHP")}.json";
                if (File.Exists(Path.Combine(DataFolder, relative)))
                {
                    answer[code] = request.Self + relative;
                }
            }
            return Response.Json(answer);
        }

        // POST api/family/fillfamilycontainers/ with a JSON list of family names or part keys: name -> the family
        // container of the Revit family of that name (family/rvtfamilies.json) or of the product of that key
        // (family/products/<key>.json), its path for the X-RvtVersion; names with neither are left out.
        private Response FillFamilyContainers(Request request)
        {
            JArray families = JArray.Parse(ReadData(Path.Combine("family", "rvtfamilies.json")) ?? "[]");
            string revitVersion = request.Headers["X-RvtVersion"] ?? "%rvtversion%";
            JObject answer = new JObject();
            foreach (string name in JArray.Parse(request.Body).Select(n => (string)n).Where(n => !string.IsNullOrEmpty(n)).Distinct())
            {
                JToken family = families.FirstOrDefault(f => name.Equals((string)f["FamilyName"], StringComparison.OrdinalIgnoreCase));
                string text = family == null && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 ? ReadData(Path.Combine("family", "products", name + ".json")) : null;
                JObject container = family != null
                    ? new JObject { ["FamilyName"] = family["FamilyName"], ["Description"] = family["Description"], ["Path"] = "%uobblob%%rvtversion%/" + (string)family["Path"] }
                    : text == null ? null : (JObject)JObject.Parse(text)["FamilyContainer"];
                if (container != null)
                {
                    container["Culture"] = request.Headers["Accept-Language"];
                    container["Path"] = ((string)container["Path"]).Replace("%rvtversion%", revitVersion);
                    answer[name] = container;
                }
            }
            return Response.JsonText(answer.ToString(Formatting.None));
        }

        // api/family/getpart4partid/LANG=..|BRD=..|PID=..|MC=..|ART=..[|STD=..]: the catalogue part of that id
        // (the "Part" of family/products/<PID>.json) for a brand it is sold under; 404 otherwise.
        private Response GetPartForPartId(Request request)
        {
            string productId = request.Get("PID") ?? string.Empty;
            string text = productId.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 ? ReadData(Path.Combine("family", "products", productId + ".json")) : null;
            JObject product = text == null ? null : JObject.Parse(text);
            return product?["Part"] == null || !product["Brands"].Any(b => ((string)b).Equals(request.Get("BRD"), StringComparison.OrdinalIgnoreCase))
                ? Response.Text(404, $"No part {productId}")
                : Response.JsonText(product["Part"].ToString(Formatting.None));
        }

        // api/family/getfamilyconfiguration/<family>[|SC=..|UC=..]|LANG=..[|STD=..] or dummyfamily|FC=<code>|..: the
        // configuration settings of the family of that name or code (family/configurations.json); 404 otherwise.
        private Response GetFamilyConfiguration(Request request)
        {
            string family = request.Rest.Split('|')[0];
            JArray configurations = JArray.Parse(ReadData(Path.Combine("family", "configurations.json")) ?? "[]");
            JToken configuration = configurations.FirstOrDefault(c => request.Get("FC") != null
                ? request.Get("FC") == (string)c["Code"]
                : family.Equals((string)c["FamilyName"], StringComparison.OrdinalIgnoreCase));
            return configuration == null ? Response.Text(404, $"No configuration for {family}") : Response.JsonText(configuration["Settings"].ToString(Formatting.None));
        }

        // api/catalog/getetimvaluedescription/FT=<field>|VC=<value code>|LANG=..: the value's description in LANG
        // (catalog/etimvalues.json, field -> code -> descriptions), as a JSON string; 404 for an unknown code.
        private Response GetEtimValueDescription(Request request)
        {
            JObject fields = JObject.Parse(ReadData(Path.Combine("catalog", "etimvalues.json")) ?? "{}");
            JToken descriptions = fields[request.Get("FT") ?? string.Empty]?[request.Get("VC") ?? string.Empty];
            return descriptions == null ? Response.Text(404, "No such ETIM value") : Response.Json(Describe(descriptions, request.Get("LANG")));
        }

        // POST api/solutions with a SolutionRequest: the stand-in has no solver, so the request's graph comes back
        // as the one solution, each part node tied to the family container of its part (family/products/<id>.json,
        // in the request's Accept-Language); a part with no container is a solution error on its node.
        private Response GetSolutionResult(Request request)
        {
            JObject solutionRequest = JObject.Parse(request.Body);
            JObject graph = (JObject)solutionRequest["ElementGraph"] ?? new JObject();
            JArray containers = new JArray();
            JArray errors = new JArray();
            foreach (JObject node in (graph["ElementNodes"] as JArray ?? new JArray()).OfType<JObject>())
            {
                JObject part = (node["ElementPartNode"] as JObject)?["Part"] as JObject ?? (node["ElementLWPartNode"] as JObject)?["LWPart"] as JObject;
                string partId = (string)part?["PartId"] ?? (string)part?["PartGuid"];
                if (part == null)
                {
                    continue;
                }
                string text = partId != null && partId.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 ? ReadData(Path.Combine("family", "products", partId + ".json")) : null;
                if (text == null)
                {
                    errors.Add(new JObject { ["Message"] = $"No family container for part {partId}", ["NodeId"] = node["NodeId"] });
                    continue;
                }
                JObject container = (JObject)JObject.Parse(text)["FamilyContainer"];
                container["Culture"] = request.Headers["Accept-Language"];
                node["FamilyContainerId"] = containers.Count;
                containers.Add(new JObject { ["FamilyContainerId"] = containers.Count, ["PartKey"] = partId, ["FamilyContainer"] = container });
            }
            return Response.Json(new JObject { ["Solutions"] = new JArray(graph), ["FamilyContainers"] = containers, ["Errors"] = errors });
        }

        // api/catalog/getmodelingstandardsdict/LANG=..[|STD=..]: standard name -> modelling standard
        // (catalog/modelingstandards.json), the one asked or all, described in LANG.
        private Response GetModelingStandardsDict(Request request)
        {
            JArray standards = JArray.Parse(ReadData(Path.Combine("catalog", "modelingstandards.json")) ?? "[]");
            return Response.Json(standards
                .Where(s => string.IsNullOrEmpty(request.Get("STD")) || request.Get("STD").Equals((string)s["StandardName"], StringComparison.OrdinalIgnoreCase))
                .ToDictionary(s => (string)s["StandardName"], s => new
                {
                    StandardName = (string)s["StandardName"],
                    Description = Describe(s["Description"], request.Get("LANG")),
                    TypeNameSyntax = (string)s["TypeNameSyntax"],
                    TypeNameSyntaxFittings = (string)s["TypeNameSyntaxFittings"],
                    SharedParameterFileName = (string)s["SharedParameterFileName"],
                }));
        }

        // the pipe definitions (pipedefinition/definitions.json), of one discipline when a code is given
        private JToken[] PipeDefinitions(string disciplineCode)
        {
            return JArray.Parse(ReadData(Path.Combine("pipedefinition", "definitions.json")) ?? "[]")
                .Where(d => string.IsNullOrEmpty(disciplineCode) || disciplineCode == "-" || disciplineCode == (string)d["Discipline"]).ToArray();
        }

        // api/family/getrvtfamilyby{id,code,name}/<value>: the Revit family (family/rvtfamilies.json) whose field
        // has that value; 404 when there is none.
        private Response RvtFamily(string field, string value)
        {
            JArray families = JArray.Parse(ReadData(Path.Combine("family", "rvtfamilies.json")) ?? "[]");
            JToken family = families.FirstOrDefault(f => string.Equals((string)f[field], value, StringComparison.OrdinalIgnoreCase));
            return family == null ? Response.Text(404, $"No Revit family {value}") : Response.JsonText(family.ToString(Formatting.None));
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
            return Response.Json(PipeSystems(request)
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

        // the pipe systems of PSC (codes;.. or "-" for all), dc (disciplines;..), FORREVIT=1 and STD
        private JToken[] PipeSystems(Request request)
        {
            string[] codes = (request.Get("PSC") ?? "-") == "-" ? null : request.Get("PSC").Split(';');
            string[] disciplines = string.IsNullOrEmpty(request.Get("dc")) ? null : request.Get("dc").Split(';');
            JArray systems = JArray.Parse(ReadData(Path.Combine("catalog", "pipesystems.json")) ?? "[]");
            return systems
                .Where(system => codes == null || codes.Contains((string)system["Code"]))
                .Where(system => disciplines == null || disciplines.Contains((string)system["Discipline"]))
                .Where(system => request.Get("FORREVIT") != "1" || (bool)system["RevitOnly"])
                .Where(system => OfStandard(system, request.Get("STD"))).ToArray();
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
            JArray systems = JArray.Parse(ReadData(Path.Combine("catalog", "pipesystems.json")) ?? "[]");
            return Response.Json(types.Where(type => OfStandard(type, request.Get("STD"))).ToDictionary(type => (string)type["Code"], type =>
            {
                // the category, curve kind and shape are those of the pipe system the type belongs to
                JToken system = systems.FirstOrDefault(s => (string)s["Code"] == (string)type["System"]);
                return new
                {
                    PipeSystemOrigin = 2, // Clab: the brand's own pipe types
                    Code = (string)type["System"],
                    Name = Describe(type["Description"], request.Get("LANG")),
                    Manufacturer = request.Get("BRD"),
                    MepCurveInt = system == null ? 0 : (int)system["MepCurveInt"],
                    Category = (string)system?["Category"],
                    Shape = (string)system?["Shape"],
                    Description = Describe(type["Description"], request.Get("LANG")),
                };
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

        // api/family/getfamilycontainer[withlookup]4productid/LANG=..|BRD=..|PID=..|RVT=..[|STD=..] (and
        // getfamilycontainer4part/..|PID=<part id>|MC=..|ART=.., its path left for any Revit version): the family
        // container of the product (family/products/<PID>.json) for a brand it is sold under, in that culture
        // and standard, its path for that Revit version; with lookup, the lookup table it reads
        // (family/lookuptables/<name>.csv), its file name and date.
        private Response GetFamilyContainerForProduct(Request request, bool withLookup)
        {
            // a product of a brand other than DALRIVIK and FLX comes as <brand>~~<id> (the client's "brand|id", its bar replaced)
            string productId = (request.Get("PID") ?? string.Empty).Split(new[] { "~~" }, StringSplitOptions.None).Last();
            string text = productId.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 ? ReadData(Path.Combine("family", "products", productId + ".json")) : null;
            JObject product = text == null ? null : JObject.Parse(text);
            if (product == null || !product["Brands"].Any(b => ((string)b).Equals(request.Get("BRD"), StringComparison.OrdinalIgnoreCase)))
            {
                return Response.Text(404, $"No family container for product {productId}");
            }
            JObject container = (JObject)product["FamilyContainer"];
            container["Culture"] = request.Get("LANG");
            container["StandardName"] = request.Get("STD") ?? string.Empty;
            container["Path"] = ((string)container["Path"]).Replace("%rvtversion%", request.Get("RVT") ?? "%rvtversion%");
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
