/*
 * Turns catalog parts and ETIM products into FamilyContainer descriptions: family file paths, type
 * names, parameter dictionaries, materials, connector families, nested families and a serialized
 * copy of the part. GetFamilyContainer(Part) is the main path. It sets the culture segment of
 * m_baseURL, resolves the component family, computes a lookup name, translates the part, and loads
 * a modeling standard. Then it fills the container step by step, with the parameter dictionary
 * built before the final type name. Instance fields carry state between calls: m_baseURL,
 * m_modelingStandard (reused while the standard name stays the same), m_familyEvaluator (created
 * by CreateParameterDict and reused for connector dictionaries) and ErrorMessage. Conversions
 * should therefore run one at a time per converter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Galritra.Cloud.MIDENODataProvider;
using Newtonsoft.Json;
using Obsatia.Technics.Catalog.Etim;
using System.Reflection;
using RalneFen.Definitions;
using Obsatia.Technics.Catalog;
using System.Linq;
using Obsatia.Technics.Catalog.Elektra;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

namespace RalneFen.MEP
{
	/// <summary>
	/// Class for converting a HS Part to a RalneFen FamilyPart
	/// </summary>
	public class FamilyContainerConverter
	{
		/// <summary>
		/// Flag to determine if the code is called from RalneFen
		/// This gives extra services inside the converter like public of catalog data as BIM objects
		/// If set to false, the converter can still be used as a Galritra Product data factory
		/// </summary>
		private bool m_isRalneFen = true;

		/// <summary>
		/// Base URL for the container full qualified path
		/// </summary>
		private string m_baseURL = @"%uobblob%%rvtversion%/";


    /// <summary>
    /// Setting Culture stores the value only. The culture segment of the base URL is recalculated
    /// when BaseURL is set, or when a conversion method receives a culture.
    /// </summary>
    public string Culture
    {
      get => m_culture;
      set => m_culture = value;
    }

    /// <summary>
    /// Culture for translating the fields that are not already Dutch
    /// </summary>
    private string m_culture = "nl-NL";

    /// <summary>
    /// Determine if the company uses TypeName_DRS syntax and converts it to method (true)
    /// False = Typename Topline syntax
    /// </summary>
    public bool UseDRSTypeSyntax
    {
      // The flag is read when the final TypeName of a container is built, in both the Part and the
      // ETIM overload. GetLookupName passes false regardless of this flag.
      get => m_useDRSTypeSyntax;
      set => m_useDRSTypeSyntax = value;
    }

    /// <summary>
    /// Flag for the TypeName_DRS syntax
    /// </summary>
    private bool m_useDRSTypeSyntax = true;

    /// <summary>
    /// Accepted Culture Path section (for instance "nl-NL,en-US"). Only when the culture is in this list, the culture sub path is added to the URL: 
    /// For instance: %uobblob%%rvtversion%/%culture%/family.rfa 
    /// Otherwise: %uobblob%%rvtversion%/family.rfa
    /// </summary>
    private string m_acceptedCulturesForSubPath = String.Empty;

    /// <summary>
    /// List of Etim classes that must be threated as fittings do to the missing meeting in the schema of groups and buildings.
    /// </summary>
    private IList<string> m_etimFittingClasses = new List<string>() { "EC003023", "EC003024", "EC003025", "EC003026", "EC003097", "EC010367" };

    /// <summary>
    /// Base url for the Family file
    /// </summary>
    public string BaseURL
    {
      // Returns the URL including any "%culture%/" segment that SetCultureURLPart appended, so the
      // value read back can differ from the value that was set.
      get => m_baseURL;
      set
      {
        m_baseURL = value;
        // Recomputes the culture segment for the new URL. With accepted cultures "nl-NL,en-US",
        // culture "nl-NL" and value "%uobblob%%rvtversion%/", the stored URL becomes
        // "%uobblob%%rvtversion%/%culture%/".
        SetCultureURLPart();
      }
    }

    /// <summary>
    /// controller object for handling the transalations of all the fields
    /// </summary>
    private TranslationController m_translationController = new TranslationController();

    /// <summary>
    /// Flag to determine if a new FamilyContainer is for a pipe and needs the diameter as a new key in a pipetype generation
    /// </summary>
    public bool IsForPipeType { get; set; }

    /// <summary>
    /// Text to add to the typename when the NewInterface is going to be used ==> Database calls First time is slower than for instance 'Dynamic Connectors' (Old method)
    /// </summary>
    public string TypeNameAdditionOnPipeType { get; set; }

    /// <summary>
    /// Flag to determine if the conversion of a part to a family container etc. will use a lookup table) or default this information stored in the type name syntax
    /// </summary>
    private bool m_useLookUpTable = false;

    /// <summary>
    /// Use lookup table to control the exact definition of the ConnectionMethodFamily instances
    /// To use the lookuptable, set this flag
    /// </summary>
    public bool UseLookUpTable
    {
      // When true, every connector family written to a container gets a "Lookup Table Name"
      // parameter link whose string value is built from "5-_ETIM_asm " plus the family's
      // TypeNameLI. Any formula on that link is cleared.
      get => m_useLookUpTable;
      set => m_useLookUpTable = value;
    }

    /// <summary>
    /// Flag to determine if the corrections for local standards are used during the generation of a family container
    /// </summary>
    private ModelingStandard m_modelingStandard;

    /// <summary>
    /// Evaluation engine instance
    /// </summary>
    private FamilyEvaluator m_familyEvaluator;

    /// <summary>
    /// Error message placeholder
    /// </summary>
    public string ErrorMessage { get; set; }


    /// <summary>
    /// Default contructore to set some default properties and controller instances
    /// </summary>
    public FamilyContainerConverter(bool useLookupTable= false,string culture = "nl-NL", string acceptedCultureSubPaths= "")
		{
			// GetCallingAssembly returns the assembly whose code invoked this constructor, not the
			// assembly this class lives in. The RalneFen flag below can therefore differ depending
			// on who creates the converter.
			string executingAssembly = Assembly.GetCallingAssembly().FullName;
			m_useLookUpTable = useLookupTable;
			// The RalneFen services are enabled when the name of the calling assembly contains
			// "ralnefen", compared case-insensitively.
			m_isRalneFen = executingAssembly.ToLower().Contains("ralnefen");
			IsForPipeType = false;
      m_culture = culture;
      m_acceptedCulturesForSubPath = acceptedCultureSubPaths;
			// Runs last because it reads both m_culture and m_acceptedCulturesForSubPath. Called
			// earlier, it would see the field defaults instead of the constructor arguments.
			SetCultureURLPart();
		}

    /// <summary>
    /// Set the culture (when given) and update the culture part of the base URL
    /// </summary>
    /// <param name="culture"></param>
    private void SetCultureURLPart(string culture)
    {
      // A null or empty culture keeps the current m_culture, so the URL segment is only
      // re-evaluated for the culture already stored.
      if (!string.IsNullOrEmpty(culture))
      {
        m_culture = culture;
      }
      SetCultureURLPart();
    }

    /// <summary>
    /// Add or remove the culture part of the base URL, depending on the accepted cultures
    /// </summary>
    private void SetCultureURLPart()
    {
      // The placeholder stays literal in the URL. It is left for whatever consumes
      // FamilyContainer.Path.
      string culturePart = "%culture%/";
      // Contains on m_acceptedCulturesForSubPath is a plain substring test on the comma-separated
      // text, not a split list. "nl-NL,en-US" therefore accepts "en-US" through a substring match.
      if (!string.IsNullOrEmpty(m_acceptedCulturesForSubPath) && m_acceptedCulturesForSubPath.Contains(m_culture))
      {
        // GetFamilyContainer calls this on every conversion, so the check keeps the segment from
        // being appended more than once.
        if (!m_baseURL.Contains(culturePart))
        {
          m_baseURL += culturePart;
        }
      }
      else
      {
        // Removes every occurrence of the segment, including one written into BaseURL directly,
        // whenever the current culture is not accepted.
        m_baseURL = m_baseURL.Replace(culturePart, "");
      }
    }

    /// <summary>
    /// Convert one Product to a FamilyContainer
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    public FamilyContainerCollection GetFamilyContainers(IList<Product> products)
    {
      // A null or empty list yields an empty collection, never null.
      FamilyContainerCollection familyContainerCollection = new FamilyContainerCollection();
      if (products == null || products.Count.Equals(0))
      {
        return familyContainerCollection;
      }

      // The collection is keyed by port number: each container gets its position in the list.
      foreach (Product product in products)
      {
        // Each product is first turned into an EtimObject and then converted by the ETIM overload
        // with its default culture "nl-NL" and no standard name. A product whose class or family
        // cannot be resolved returns null.
        FamilyContainer familyContainer = GetFamilyContainer(EtimProductConverter.GetEtimObjectFromProduct(product));
        if (familyContainer != null)
        {
          // PortNr is the count before Add, so numbers run 0, 1, 2 over successful conversions
          // only. For products A, B (null result) and C, A gets 0 and C gets 1.
          familyContainer.PortNr = familyContainerCollection.Count;
          familyContainerCollection.Add(familyContainer);
        }
      }

      return familyContainerCollection;
    }

    /// <summary>
    /// Convert all parts in a PartCollection to FamilyContainers
    /// </summary>
    /// <param name="product"></param>
    /// <returns></returns>
    public async Task<IList<FamilyContainer>> GetFamilyContainersASync(PartCollection partCollection, bool acceptPresetComponentPartFamily = false, string culture = "nl-NL", string standardName ="")
    {

      // A null collection gives an empty list rather than null.
      IList<FamilyContainer> returnValue = new List<FamilyContainer>();

      if (partCollection == null)
      {
        return returnValue;
      }



      foreach (Part part in partCollection)
      {
        // Each part is awaited before the next starts. The conversions run one after another on
        // pool threads, in collection order, and share this converter's fields.
        FamilyContainer FamilyContainer = await Task.Run(() =>
        {
          return GetFamilyContainer(part, acceptPresetComponentPartFamily, culture, standardName);
        });

        // Parts that fail are dropped without a placeholder. ErrorMessage only reflects the last
        // part converted.
        if (FamilyContainer != null)
        {
          returnValue.Add(FamilyContainer);
        }
      }
      return returnValue;
    }

    /// <summary>
    /// Get the family container for an MIDENO object part
    /// </summary>
    /// <param name="part"></param>
    /// <param name="acceptPresetComponentPartFamily"></param>
    /// <returns></returns>
    public async Task<FamilyContainer> GetMIDENOFamilyContainerASync(string connectionString, Part part, string culture= "nl-NL")
    {
      // Cleared up front so a stale message from an earlier conversion is not reported for this
      // call.
      this.ErrorMessage = string.Empty;
      if (part == null)
      {
        this.ErrorMessage = "Creation of FamilyContainer failed.\nPart is empty";
        return null;
      }
      // Sets the culture segment of m_baseURL before either fallback builds paths from it.
      this.SetCultureURLPart(culture);
      FamilyContainer familyContainer = null;

      string manuGLN = part.Manufacturer?.GLN;
      string productCode = part.ArticleNr;
      // The data provider is consulted only when both a manufacturer GLN and an article number are
      // present. Otherwise the code goes straight to the converter with the connection string.
      if (!string.IsNullOrEmpty(manuGLN) && !string.IsNullOrEmpty(productCode))
      {
        // 1. Check data provider for product GLN and productcode
        DataProvider dataProvider = new DataProvider();
        // A container returned by the provider is passed back as is; none of the path, type name
        // or parameter steps below are applied to it.
        familyContainer = await Task.Run(() => 
        {
          return dataProvider.RequestCADProductContainer(manuGLN, productCode);
        });
      }

      // 2. if no provider, convert the part using the MIDENO Part converter if no provider data is found
      if (familyContainer == null)
      {
        // Second source, used when the provider returned nothing or was skipped. The connection
        // string passed to this method is used only here.
        PartToEtimConverter partToEtimConverter = new PartToEtimConverter(connectionString);
        familyContainer = partToEtimConverter.ConvertToUOLFamilyContainer(part);
      }

      // 3. If above fails: Get familycontainer from standard data
      if (familyContainer == null)
      {
        // Last resort: the standard conversion with acceptPresetComponentPartFamily false, so the
        // part's component family is recalculated. No standard name is passed.
        return GetFamilyContainer(part, false, culture);
      }

      return familyContainer;
    }


    /// <summary>
    /// Get the family container for one part with all the required codes and values
    /// </summary>
    /// <param name="part"></param>
    /// <param name="acceptPresetComponentPartFamily"></param>
    /// <returns></returns>
    public async Task<FamilyContainer> GetFamilyContainerASync(Part part, bool acceptPresetComponentPartFamily = false, string culture = "nl-NL", string standardName = "")
    {


      // Only moves the synchronous conversion to a pool thread; results and ErrorMessage are the
      // same as calling GetFamilyContainer directly.
      return await Task.Run(() =>
      {
        return GetFamilyContainer(part, acceptPresetComponentPartFamily,culture, standardName);
      });
    }

    /// <summary>
    /// Get the family container for one part with all the required codes and values
    /// </summary>
    /// <param name="part"></param>
    /// <param name="acceptPresetComponentPartFamily"></param>
    /// <returns></returns>
    public FamilyContainer GetFamilyContainer(Part part, bool acceptPresetComponentPartFamily = false, string culture= "nl-NL", string standardName= "")
    {
      // Later steps depend on this order. The component family must exist before the lookup name
      // and connection families. The lookup name is taken before translation, and the parameter
      // dictionary is filled before the final type name.
      this.ErrorMessage = string.Empty;
      if (part == null)
      {
        this.ErrorMessage = "Creation of FamilyContainer failed.\nPart is empty";
        return null;
      }


      this.SetCultureURLPart(culture);
      FamilyContainer familyContainer = null;

      // 1. Component Part Family
      PartController partController = new PartController();
      // Without a component family, PartController is asked to assign one. If it cannot, the null
      // check further down ends the conversion.
      if (part.ComponentPartFamily == null)
      {
        partController.AddComponentPartFamily(part);
      }
      else if (!acceptPresetComponentPartFamily)
      {
        // Reset the componentpartfamily
        ComponentPartFamily oldComponentPartFamily = part.ComponentPartFamily != null ? part.ComponentPartFamily.CloneValues() : null;
        // A preset family is not trusted unless the caller says so. Its values are cloned, a fresh
        // family is assigned, and on success the clone is put back with only the fresh
        // ParameterLinkCollection. Name, path and connections stay as preset while the parameter
        // links are refreshed.
        if (partController.AddComponentPartFamily(part))
        {
          oldComponentPartFamily.ParameterLinkCollection = part.ComponentPartFamily.ParameterLinkCollection;
          part.ComponentPartFamily = oldComponentPartFamily;
        }
      }

      // No family mapping. Pipes (type code "P") and ducts still get a non-fitting container with
      // an empty family name and only PartJSON. All other parts return null with ErrorMessage set.
      if (part.ComponentPartFamily == null)
      {
        if (part.Type != null)
        {
          if (part.Type.Code.Equals("P") || part.Type.Code.Equals(PartType.Duct.Code))
          {
            familyContainer = new FamilyContainer();
            familyContainer.IsFitting = false;
            familyContainer.FamilyName = "";
            Obsatia.Technics.Catalog.LWPart lwpart = part.ToLWPart();
            familyContainer.PartJSON = JsonConvert.SerializeObject(lwpart);
            return familyContainer;
          }
        }
        // familyContainer is still null here, so the caller gets null together with the message.
        this.ErrorMessage = "Creation of FamilyContainer failed.\nNo mapping of part to family.";
        return familyContainer;
      }

      // 2. ensure existence of connector family and family for connections (n)
      if (part.ComponentPartFamily.ConnectionMethodFamilies == null || part.ComponentPartFamily.ConnectionMethodFamilies.Count.Equals(0))
      {
        // Families whose name contains "_Luka" are left without generated connection families, so
        // no FamilyConnections are built for them in step 7.
        if (!part.ComponentPartFamily.Name.Contains("_Luka"))
        {
          part.ComponentPartFamily.ConnectionMethodFamilies = part.ComponentPartFamily.GetConnectionMethodFamilies(part);
        }
      }

      // 3. Ensure existence of the modeling standards object instance
      if (part.EtimProduct != null && !string.IsNullOrEmpty(part.EtimProduct.StandardName))
      {
        // A standard name on the ETIM product overrides the parameter. The value is used for the
        // modeling standard, the translation and the container's StandardName.
        standardName = part.EtimProduct.StandardName;
      }
      // Change 09-08-2023: First get the lookup table name so all invalid characters are replaced, like commas
      string lookupName = GetLookupName(part);
      // GetLookupName runs on the untranslated part, so the lookup name stays in the source
      // language. Default illegal characters become "_" before lower-casing, so "Bocht 90°, PE"
      // becomes "bocht 90°_ pe". m_modelingStandard has not been refreshed yet and still holds the
      // previous call's standard.
      lookupName = ReplaceIllegalChars(lookupName).ToLower();

      // The translation will avoid invalid characters, so after this set the others
      part = GetTranslatedPart(part, culture, standardName);
      if (!string.IsNullOrEmpty(standardName))
      {
        // The standard is fetched only when the name differs from the cached one, so consecutive
        // conversions with the same standard reuse m_modelingStandard. An empty name clears the
        // cache below.
        if (m_modelingStandard == null || !m_modelingStandard.StandardName.Equals(standardName))
        {
          ModelingStandardController ctrl = new ModelingStandardController();
          m_modelingStandard = ctrl.GetStandard(standardName);
        }
      }
      else
        m_modelingStandard = null;

      // 4. Common (Variable) definition : 
      familyContainer = new FamilyContainer();
      familyContainer.Culture = culture;
      familyContainer.StandardName = standardName;
      if (part.ComponentPartFamily != null)
      {
        familyContainer.FamilyCode = part.ComponentPartFamily.Code;
      }
      // determine if this is a fitting
      familyContainer.IsFitting = part.Domain != null && part.Domain.Code.Equals(Domain.Hulpstuk.Code);
      if (familyContainer.IsFitting)
      {
        familyContainer.LookupTableName = lookupName;
      }

      familyContainer.FamilyName = part.ComponentPartFamily.Name;
      // "Bocht.RFA" becomes "Bocht". The check ignores case, unlike the ".rfa" checks on
      // connection and nested family names further down.
      if (familyContainer.FamilyName.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
      {
        familyContainer.FamilyName = familyContainer.FamilyName.Substring(0, familyContainer.FamilyName.Length - 4);
      }
      bool continueAdjustment = false;
      // && binds tighter than ||, so the test reads (not for pipe type and fitting and type code
      // "V") or continueAdjustment. The "_m" suffix then also appears in the .rfa path built
      // below.
      if (!IsForPipeType && familyContainer.IsFitting && part.Type.Code.Equals("V") || continueAdjustment)
      {
        familyContainer.FamilyName += "_m";
      }

      // The ETIM product's class and a cloned copy become the container's source data, so later
      // changes to the part's ETIM product do not reach the container.
      if (part.EtimProduct != null)
      {
        familyContainer.EtimClassId = part.EtimProduct.ProductClassID;
        familyContainer.ProductSource = part.EtimProduct.CloneValues();
      }
      SetFamilyPartType(familyContainer, part);
      // A part counts as an article when its node implementation is not general, or when an ETIM
      // product is attached.
      familyContainer.IsArticle = !part.NodeImplementation.General || part.EtimProduct != null;
      string componentPath = part.ComponentPartFamily.Path;
      if (!string.IsNullOrEmpty(componentPath))
      {
        // The category is the segment after the last backslash. "Mechanical\Pipe Fittings" gives
        // "Pipe Fittings". IndexOf > 0 sends a path whose first backslash is at position 0 to the
        // else branch, where the whole trimmed path is used.
        if (componentPath.IndexOf(@"\") > 0)
        {
          familyContainer.RevitCategory = componentPath.Substring(componentPath.LastIndexOf(@"\") + 1).Trim();
        }
        else
        {
          familyContainer.RevitCategory = componentPath.Trim();
        }
      }

      // With the culture segment active this gives, for example,
      // "%uobblob%%rvtversion%/%culture%/Bocht_m.rfa". The placeholders stay unresolved in the
      // container.
      familyContainer.Path = m_baseURL + familyContainer.FamilyName + ".rfa";
      // The component family's own path is overwritten with the base URL, so the part passed in,
      // or its translated clone, leaves this call changed.
      part.ComponentPartFamily.Path = m_baseURL;
      // This first call sees ParameterValues before CreateParameterDict fills them, with DRS off.
      // Its result is only used inside CreateParameterDict as the Description of fittings.
      string typeName = GetTypeName(part, familyContainer.ParameterValues);
      familyContainer.ParameterValues = CreateParameterDict(part, typeName, familyContainer.FamilyName);
      string lookupTableKey = "Lookup Table Name";
      if (!string.IsNullOrEmpty(familyContainer.LookupTableName))
      {
        // Add2Dictionary never overwrites, so a "Lookup Table Name" parameter link from the
        // component family keeps its value over the computed lookup name.
        Add2Dictionary(familyContainer.ParameterValues, lookupTableKey, familyContainer.LookupTableName);
      }

      // The final type name is built once the dictionary is complete, so %key% placeholders in a
      // standard or TypeSyntax can refer to any parameter added above.
      familyContainer.TypeName = GetTypeName(part, familyContainer.ParameterValues, m_useDRSTypeSyntax);

      // 5. Check rotation
      if (!string.IsNullOrEmpty(part.ComponentPartFamily.RotationXYZ) && !part.ComponentPartFamily.RotationXYZ.Equals("0;0;0") && part.ComponentPartFamily.RotationXYZ.Contains(";"))
      {
        // "0;90;0" becomes {0, 90, 0}. A string like "90" without ';' or with a different count of
        // parts is ignored. double.Parse uses the current thread culture, and a non-numeric part
        // throws FormatException.
        string[] rotationXYZ = part.ComponentPartFamily.RotationXYZ.Split(';');
        int count = rotationXYZ.Length;
        if (count.Equals(3))
        {
          familyContainer.PreRotations = new double[]
          {
            double.Parse(rotationXYZ[0]),
            double.Parse(rotationXYZ[1]),
            double.Parse(rotationXYZ[2])
          };
        }
      }

      // 6. Check material(s) : Materials will exist in ETIM classes, if not exist this information from ETIM the HS MaterialCode
      Dictionary<int, MaterialDefinition> materialDictionary = new Dictionary<int, MaterialDefinition>();

      string rgbColotr = string.Empty;

      // Check length here.
      if (part.EtimProduct != null)
      {
        // The main colour comes from ETIM feature "EF099005" and falls back to the RGBMAIN display
        // parameter. Key 0 holds the main colour and key 1 the sub colour.
        ProductFeature rgbFeature = part.EtimProduct.Features.Where(item => item.ID.Equals("EF099005")).FirstOrDefault();
        if (rgbFeature != null)
        {
          rgbColotr = rgbFeature.Value;
        }
      }
      if (string.IsNullOrEmpty(rgbColotr))
      {
        DisplayParameter displayParameter = part.GetDisplayParameter("RGBMAIN");
        if(displayParameter != null)
        {
          rgbColotr = displayParameter.StringValue;
        }
      }
      // The sub colour ("EF099006", then RGBSUB) is looked up only when a main colour string
      // exists. With no colour string at all, the HS material branch below runs.
      if (!string.IsNullOrEmpty(rgbColotr))
      {
        MaterialDefinition material = CreateMaterialDefinition(rgbColotr);
        if (material != null)
        {
          // CreateMaterialDefinition returns null for strings with fewer than three
          // comma-separated parts, so a malformed colour leaves slot 0 empty without reaching the
          // material fallback.
          materialDictionary.Add(0, material);
        }
        // Find sub-dimensioning
        rgbColotr = string.Empty;
        if (part.EtimProduct != null)
        {
          ProductFeature rgbFeatureSub = part.EtimProduct.Features.Where(item => item.ID.Equals("EF099006")).FirstOrDefault();
          if (rgbFeatureSub != null)
          {
            rgbColotr = rgbFeatureSub.Value;
          }
        }
        if (string.IsNullOrEmpty(rgbColotr))
        {
          DisplayParameter displayParameter = part.GetDisplayParameter("RGBSUB");
          if (displayParameter != null)
          {
            rgbColotr = displayParameter.StringValue;
          }
        }
        if (!string.IsNullOrEmpty(rgbColotr))
        {
          material = CreateMaterialDefinition(rgbColotr);
          if (material != null)
          {
            materialDictionary.Add(1, material);
          }
        }
      }
      else
      {
        // Fallback when no RGB string exists. It yields a definition as long as the part has a
        // Material, possibly with only an RGB colour filled in.
        MaterialDefinition material = GetMaterialDefinitionForPart(part, culture);
        if (material != null)
        {
          materialDictionary.Add(0, material);
        }

      }

      // With no material found, MaterialDict keeps whatever FamilyContainer starts with.
      if (materialDictionary.Count > 0)
      {
        familyContainer.MaterialDict = materialDictionary;
      }

      // 7. Add connectors
      ComponentPartFamilyController componentFamilyController = new ComponentPartFamilyController();
      if (part.ComponentPartFamily.ConnectionMethodFamilies != null)
      {
        // A fresh collection is created whenever the family lists connection methods, even if the
        // list is empty.
        familyContainer.FamilyConnections = new FamilyConnectionCollection();
        foreach (ConnectionMethodFamily connectionMethodFamily in part.ComponentPartFamily.ConnectionMethodFamilies)
        {
          if (familyContainer.FamilyConnections == null)
          {
            // Empty container (new)
            familyContainer.FamilyConnections = new FamilyConnectionCollection();
          }

          // For T-pieces, ports 2 and 3 are exchanged, so a family connection on port 2 is written
          // as port 3 and the reverse. Connector lookups below use the swapped number.
          int portNumber = connectionMethodFamily.Port;

          // Swap port 2 and 3 for T-pieces
          if (part.Type.Code.Equals("T"))
          {
            if (portNumber.Equals(2))
            {
              portNumber = 3;
            }
            else if (portNumber.Equals(3))
            {
              portNumber = 2;
            }
          }
          // The first connection method family for a port wins; later ones that map to the same
          // port are skipped.
          if (!familyContainer.FamilyConnections.Contains(portNumber))
          {
            FamilyConnection familyConnection = new FamilyConnection();
            familyConnection.PortNr = portNumber;
            // The ".rfa" suffix is removed from the ConnectionMethodFamily itself,
            // case-sensitively, so the family object stays trimmed for later use.
            if (connectionMethodFamily.Name.EndsWith(".rfa"))
            {
              // Remove it
              connectionMethodFamily.Name = connectionMethodFamily.Name.Substring(0, connectionMethodFamily.Name.Length - 4);
            }
            familyConnection.FamilyName = connectionMethodFamily.Name;
            familyConnection.TypeName = connectionMethodFamily.TypeName.Trim();
            if (part.Material != null && !string.IsNullOrEmpty(part.Material.Description) && familyConnection.TypeName.Contains(part.Material.Description))
            {
              // The material name is cut out of the connection type name. With material "PE",
              // "Lasmof PE 20" becomes "lasmof 20". Lower-casing happens only when the material
              // text was found.
              familyConnection.TypeName = familyConnection.TypeName.Replace(part.Material.Description, "").Replace("  ", " ").Trim().ToLower();
            }
            familyConnection.Path = m_baseURL + familyConnection.FamilyName + ".rfa";

            // The link is created on, or fetched from, the shared connection family's collection,
            // so the family itself ends up carrying the lookup parameter.
            if (m_useLookUpTable)
            {
              ParameterLink link = null;
              if (!connectionMethodFamily.ParameterLinkCollection.Contains(lookupTableKey))
              {
                link = new ParameterLink("LOOKUPTABLE", lookupTableKey, "", RvtParameterType.STRING);
                connectionMethodFamily.ParameterLinkCollection.Add(link);
              }
              else
              {
                link = connectionMethodFamily.ParameterLinkCollection[lookupTableKey];
              }
              if (link != null)
              {
                // "5-_ETIM_asm mof 20" passes through unchanged, while any comma, slash or quote
                // in TypeNameLI becomes "_". The formula is cleared so the string value is what
                // gets exported.
                string lookupString = ReplaceIllegalChars("5-_ETIM_asm " + connectionMethodFamily.TypeNameLI);
                link.Formula = "";
                link.StringValue = lookupString;
              }
            }

            // === Check FlangeType for tapping Connections
            bool isTappingConnection = false;
            Connector connector = part.GetConnector(portNumber);
            // A DIN flange connector without a flange type code counts as a tapping connection.
            // Such a connection gets no parameters from the connection family, only the "dbcode"
            // entry below.
            if (connector != null && connector.ConnectionMethod != null && connector.ConnectionMethod.Code.Equals("FLENSDIN"))
            {
              isTappingConnection = connector.ConnectionMethod.FlangeType == null || string.IsNullOrEmpty(connector.ConnectionMethod.FlangeType.Code);
            }
            // ==========
            if (!isTappingConnection)
            {
              // Port 0 is evaluated as port 1 inside CreateComponentParameterDict. The evaluator
              // it uses is the one CreateParameterDict created for this part.
              familyConnection.ParameterValues = CreateComponentParameterDict(portNumber, connectionMethodFamily);
            }

            // Any connector with a connection method code gets a "dbcode" entry. A dictionary is
            // created when the tapping case skipped the family parameters, with case-insensitive
            // keys like the others.
            if (connector !=null && connector.ConnectionMethod != null && !string.IsNullOrEmpty(connector.ConnectionMethod.Code))
            {
              if (familyConnection.ParameterValues == null)
              {
                familyConnection.ParameterValues = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
              }
              // A "dbcode" parameter link from the connection family keeps priority, because
              // Add2Dictionary does not overwrite.
              Add2Dictionary(familyConnection.ParameterValues, "dbcode", connector.ConnectionMethod.Code);
            }

            // Add typename and path
            familyContainer.FamilyConnections.Add(familyConnection);
          }
        }
      }

      // 8. check for nested components like valves, air purgers etc.
      if (part.ComponentPartFamily.NestedFamilyPartCollection != null)
      {
        familyContainer.NestedFamilies = new NestedFamilyCollection();
        // Nested parts are handled in descending Id order, which also decides which one is kept
        // when the collection's Contains reports a duplicate.
        foreach (NestedFamilyPart nestedFamilyPart in part.ComponentPartFamily.NestedFamilyPartCollection.OrderByDescending(item =>item.Id))
        {
          NestedFamily nestedFamily = new NestedFamily();
          nestedFamily.PortNr = nestedFamilyPart.PosNr;
          if (nestedFamilyPart.Name.EndsWith(".rfa"))
          {
            // Remove it
            nestedFamilyPart.Name = nestedFamilyPart.Name.Substring(0, nestedFamilyPart.Name.Length - 4);
          }
          nestedFamily.FamilyName = nestedFamilyPart.Name;
          nestedFamily.Path = m_baseURL + nestedFamily.FamilyName + ".rfa";
          nestedFamily.Position = nestedFamilyPart.Position;

          // The recursive call converts the sample with its family preset accepted and no standard
          // name. It resets ErrorMessage and replaces m_familyEvaluator, and it can replace or
          // clear m_modelingStandard, so those fields no longer describe the outer part
          // afterwards.
          if (nestedFamilyPart.PartSample != null)
          {
            // Containing teh nested class of a fitting
            FamilyContainer nestedContainer = GetFamilyContainer(nestedFamilyPart.PartSample, true, culture, "");
            // If the sample cannot be converted, the nested part's own type name and raw parameter
            // links are used instead.
            nestedFamily.TypeName = nestedContainer != null ? nestedContainer.TypeName : nestedFamilyPart.GetTypeName();
            nestedFamily.ParameterValues = nestedContainer != null ? nestedContainer.ParameterValues : CreateNestedFamilyParameterDict(nestedFamilyPart);

            // Sub-Connections
            if (nestedFamilyPart.ConnectionMethodFamilies != null)
            {
              foreach (ConnectionMethodFamily connectionMethodFamily in nestedFamilyPart.ConnectionMethodFamilies)
              {
                if (nestedFamily.FamilyConnections == null)
                {
                  // Empty container (new)
                  nestedFamily.FamilyConnections = new FamilyConnectionCollection();
                }

                // The T-piece port swap checks the outer part's type, not the type of the nested
                // sample.
                int portNumber = connectionMethodFamily.Port;

                // Swap port 2 and 3 for T-pieces
                if (part.Type.Code.Equals("T"))
                {
                  if (portNumber.Equals(2))
                  {
                    portNumber = 3;
                  }
                  else if (portNumber.Equals(3))
                  {
                    portNumber = 2;
                  }
                }
                // As for the main part, only the first connection family per port is kept.
                if (!nestedFamily.FamilyConnections.Contains(portNumber))
                {
                  FamilyConnection familyConnection = new FamilyConnection();
                  familyConnection.PortNr = portNumber;
                  if (connectionMethodFamily.Name.EndsWith(".rfa"))
                  {
                    // Remove it
                    connectionMethodFamily.Name = connectionMethodFamily.Name.Substring(0, connectionMethodFamily.Name.Length - 4);
                  }
                  familyConnection.FamilyName = connectionMethodFamily.Name;
                  familyConnection.TypeName = connectionMethodFamily.TypeName.Trim();
                  // Material text is stripped using the nested sample's material, not the outer
                  // part's.
                  if (nestedFamilyPart.PartSample.Material != null && 
                    !string.IsNullOrEmpty(nestedFamilyPart.PartSample.Material.Description) && 
                    familyConnection.TypeName.Contains(nestedFamilyPart.PartSample.Material.Description))
                  {
                    familyConnection.TypeName = familyConnection.TypeName.Replace(nestedFamilyPart.PartSample.Material.Description, "").Replace("  ", " ").Trim().ToLower();
                  }
                  familyConnection.Path = m_baseURL + familyConnection.FamilyName + ".rfa";

                  // Overwrite lookuptable value?
                  if (m_useLookUpTable)
                  {
                    ParameterLink link = null;
                    if (!connectionMethodFamily.ParameterLinkCollection.Contains(lookupTableKey))
                    {
                      link = new ParameterLink("LOOKUPTABLE", lookupTableKey, "", RvtParameterType.STRING);
                      connectionMethodFamily.ParameterLinkCollection.Add(link);
                    }
                    else
                    {
                      link = connectionMethodFamily.ParameterLinkCollection[lookupTableKey];
                    }
                    if (link != null)
                    {
                      string lookupString = ReplaceIllegalChars("5-_ETIM_asm " + connectionMethodFamily.TypeNameLI);
                      link.Formula = "";
                      link.StringValue = lookupString;
                    }
                  }

                  // === Check FlangeType for tapping Connections
                  bool isTappingConnection = false;
                  // The connector is looked up on the nested sample. Unlike the main loop, no
                  // "dbcode" entry is added here.
                  Connector connector = nestedFamilyPart.PartSample.GetConnector(portNumber);
                  if (connector != null && connector.ConnectionMethod != null && connector.ConnectionMethod.Code.Equals("FLENSDIN"))
                  {
                    isTappingConnection = connector.ConnectionMethod.FlangeType == null || string.IsNullOrEmpty(connector.ConnectionMethod.FlangeType.Code);
                  }
                  // ==========
                  if (!isTappingConnection)
                  {
                    familyConnection.ParameterValues = CreateComponentParameterDict(portNumber, connectionMethodFamily);
                  }
                  // Add typename and path
                  nestedFamily.FamilyConnections.Add(familyConnection);
                }
              }
            }
          }
          else
          {
            // Without a sample part, the type name and parameters come straight from the nested
            // family definition, and no sub-connections are built.
            nestedFamily.TypeName = nestedFamilyPart.GetTypeName();
            nestedFamily.ParameterValues = CreateNestedFamilyParameterDict(nestedFamilyPart);
          }

          if (!familyContainer.NestedFamilies.Contains(nestedFamily))
          {
            familyContainer.NestedFamilies.Add(nestedFamily);
          }
        }
      }

      // 9. Provide the tap characteristics like temperature level, pressure etc.
      if (part.SubType != null && !string.IsNullOrEmpty(part.SubType.Code))
      {
        // A subtype without a parent code is reloaded by its code. This runs after the type name
        // and parameters are built, so only the serialized PartJSON sees the reloaded subtype.
        if (part.SubType.Parent == null || string.IsNullOrEmpty(part.SubType.Parent.Code))
        {
          part.SubType = new SubTypeController().getSubType(0, part.SubType.Code);
        }
      }

      // 11. Create the object with JSON instance
      Obsatia.Technics.Catalog.LWPart lwPart = part.ToLWPart();
      // Parts without a display module, or with "-", are marked as user items in the serialized
      // copy only.
      if (string.IsNullOrEmpty(part.DisplayModule) || part.DisplayModule.Equals("-"))
      {
        lwPart.IsUserItem = true;
      }
      // PartJSON holds the translated part when a translation was applied, so consumers see the
      // culture-specific descriptions.
      familyContainer.PartJSON = JsonConvert.SerializeObject(lwPart);

      // The ETIM image is used only when no ImageURL has been set on the container yet.
      if (part.EtimProduct != null && string.IsNullOrEmpty(familyContainer.ImageURL))
      {
        familyContainer.ImageURL = part.EtimProduct.Image;
      }

      // The container's culture and standard name record the inputs used, so a consumer can tell
      // which translation and syntax produced TypeName.
      return familyContainer;
    }



    /// <summary>
    /// Get a FamilyContainer object definition for an Etim Object
    /// </summary>
    /// <param name="etimObject"></param>
    /// <returns></returns>
    public FamilyContainer GetFamilyContainer(Obsatia.Technics.Catalog.Etim.EtimObject etimObject, string culture = "nl-NL", string standardName = "")
    {
      // ETIM route, used by GetFamilyContainers. It resolves class code, then component family,
      // fills the container from the ETIM features, and returns null when either lookup fails.
      if ( etimObject == null)
      {
        return null;
      }

      // ETIM_Class 
      EtKlasseCodeController codeController = new EtKlasseCodeController();
      // The class code carries the FamilyID that links the ETIM class to a component family. With
      // no code, no container is built.
      EtKlasseCode code = codeController.getKlasseCode(etimObject);
      if (code == null)
      {
        return null;
      }

      #region Component part family

      ComponentPartFamilyController controllerComponentFamilyContainer = new ComponentPartFamilyController();
      // A class code whose family ID has no component family ends the conversion with null.
      // ErrorMessage is not set on this route.
      ComponentPartFamily componentFamilyContainer = controllerComponentFamilyContainer.GetFamilyForFamilyID(code.FamilyID);
      if (componentFamilyContainer == null)
      {
        return null;
      }

      #endregion

      #region "Derived from AbstractFamilyContainer"

      FamilyContainer familyContainer = new FamilyContainer();
      // Unlike the Part route, this overload does not load a modeling standard.
      // GetTypeNameFromEtim reads whatever m_modelingStandard an earlier Part conversion left, or
      // null.
      if (!string.IsNullOrEmpty(etimObject.StandardName))
      {
        standardName = etimObject.StandardName;
      }
      familyContainer.Culture = culture;
      familyContainer.StandardName = standardName;
      familyContainer.FamilyCode = componentFamilyContainer.Code;
      // Always false here, even for the classes in m_etimFittingClasses, which only affect the
      // type name syntax.
      familyContainer.IsFitting = false;

      familyContainer.FamilyName = componentFamilyContainer.Name;
      // Remove .rfa part
      if (familyContainer.FamilyName.EndsWith(".rfa", StringComparison.InvariantCultureIgnoreCase))
      {
        familyContainer.FamilyName = familyContainer.FamilyName.Substring(0, familyContainer.FamilyName.Length - 4);
      }
      
      // PROPERTY ETIM CLASS
      familyContainer.EtimClassId = etimObject.EcKlasseCode;

      // PROPERTY PRODUCT SOURCE Object containing the original information and third party information
      familyContainer.ProductSource = EtimProductConverter.GetProductFromEtimObject(etimObject);

      // PROPERTY IS ARTICLE
      familyContainer.IsArticle = true;

      // PROPERTY REVIT CATEGORY (MODEL CATEGORY ELECTRA)
      string componentPath = componentFamilyContainer.Path;
      if (!string.IsNullOrEmpty(componentPath))
      {
        if (componentPath.IndexOf(@"\") > 0)
        {
          familyContainer.RevitCategory = componentPath.Substring(componentPath.LastIndexOf(@"\") + 1).Trim();
        }
        else
        {
          familyContainer.RevitCategory = componentPath.Trim();
        }
      }

      // PATH = BaseUrl for container + Family Name + .rfa extension
      familyContainer.Path = m_baseURL + familyContainer.FamilyName + ".rfa";

      // PATH OF THE COMPONENT FAMILY IS THE BASE URL
      componentFamilyContainer.Path = m_baseURL;
      

      // PROPERTY PARAMATER VALUES
      familyContainer.ParameterValues = GetEtimParamDict(familyContainer.ProductSource);

      // PROPERTY TYPE NAME
      familyContainer.TypeName = GetTypeNameFromEtim(componentFamilyContainer, familyContainer.ParameterValues, familyContainer.ProductSource, m_useDRSTypeSyntax);
      #region  Component part family Creation

      // ROTATION
      if (!string.IsNullOrEmpty(componentFamilyContainer.RotationXYZ) && !componentFamilyContainer.RotationXYZ.Equals("0;0;0") && componentFamilyContainer.RotationXYZ.Contains(";"))
      {
        // Same format as the Part route: exactly three ';'-separated numbers, parsed with the
        // current culture, and "0;0;0" means no pre-rotation.
        string[] rotationXYZ = componentFamilyContainer.RotationXYZ.Split(';');
        if (rotationXYZ.Length.Equals(3))
        {
          familyContainer.PreRotations = new double[]
          {
            double.Parse(rotationXYZ[0]),
            double.Parse(rotationXYZ[1]),
            double.Parse(rotationXYZ[2])
          };
        }

      }


      // MATERIAL 
      Dictionary<int, MaterialDefinition> materialDictionary = new Dictionary<int, MaterialDefinition>();

      string rgbColotr = string.Empty;

      // Only ETIM features are consulted here; there is no display parameter fallback as in the
      // Part route.
      ProductFeature rgbFeature = familyContainer.ProductSource.Features.Where(item => item.ID.Equals("EF099005")).FirstOrDefault();
      if (rgbFeature != null)
      {
        rgbColotr = rgbFeature.Value;
      }
      

      // The sub colour is read only when a main colour string exists, mirroring the Part route.
      if (!string.IsNullOrEmpty(rgbColotr))
      {
        MaterialDefinition materialDefinition = CreateMaterialDefinition(rgbColotr);
        if (materialDefinition != null)
        {
          materialDictionary.Add(0, materialDefinition);
        }
        // Find sub-dimensioning
        rgbColotr = string.Empty;
        ProductFeature rgbFeatureSub = familyContainer.ProductSource.Features.Where(item => item.ID.Equals("EF099006")).FirstOrDefault();
        if (rgbFeatureSub != null)
        {
          rgbColotr = rgbFeatureSub.Value;
        }

        if (!string.IsNullOrEmpty(rgbColotr))
        {
          materialDefinition = CreateMaterialDefinition(rgbColotr);
          if (materialDefinition != null)
          {
            materialDictionary.Add(1, materialDefinition);
          }
        }
      }
      


      // MaterialDict is assigned only when at least one RGB colour produced a definition.
      if (materialDictionary.Count > 0)
      {
        familyContainer.MaterialDict = materialDictionary;
      }


      // ETIM MATERIAAL

      Dictionary<int, EtimMaterialDefinition> etimMaterialDict = new Dictionary<int, EtimMaterialDefinition>();
      // Four material slots, 0 to 3, are always written to the parameters, with empty strings when
      // a slot has no material. Only slots with a definition go into EtimMaterialDict.
      for (int i = 0; i < 4; i++)
      {
        EtimMaterialDefinition etimMaterial = GetEtimMaterialDefinition(familyContainer.ProductSource, i);
        if (etimMaterial != null)
        {
          etimMaterialDict.Add(i, etimMaterial);
        }

        // Slot 0 uses bare keys such as "ETIM_materiaal", and slots 1 to 3 get "_1" to "_3",
        // giving "ETIM_ral_nummer_2" for slot 2.
        string key = i > 0 ? "_" + i.ToString() : "";
        // These writes overwrite existing values, unlike Add2Dictionary, so the material slots
        // replace any same-named entries from GetEtimParamDict.
        if (!familyContainer.ParameterValues.ContainsKey("ETIM_materiaal" + key))
        {
          familyContainer.ParameterValues.Add("ETIM_materiaal" + key, etimMaterial != null ? etimMaterial.BaseMaterialName : string.Empty);

        }
        else
        {
          familyContainer.ParameterValues["ETIM_materiaal" + key] = etimMaterial != null ? etimMaterial.BaseMaterialName : string.Empty;
        }

        if (!familyContainer.ParameterValues.ContainsKey("ETIM_ral_nummer" + key))
        {
          familyContainer.ParameterValues.Add("ETIM_ral_nummer" + key, etimMaterial != null ? "RAL " + etimMaterial.RALNumber : "");
        }
        else
        {
          familyContainer.ParameterValues["ETIM_ral_nummer" + key] = etimMaterial != null ? "RAL " + etimMaterial.RALNumber : "";
        }

        if (!familyContainer.ParameterValues.ContainsKey("ETIM_decor" + key))
        {
          familyContainer.ParameterValues.Add("ETIM_decor" + key, etimMaterial != null ? etimMaterial.TextureName : string.Empty);

        }
        else
        {
          familyContainer.ParameterValues["ETIM_decor" + key] = etimMaterial != null ? etimMaterial.TextureName : string.Empty;

        }



      }
      // With no slot resolved, EtimMaterialDict keeps whatever FamilyContainer starts with.
      if (etimMaterialDict.Count > 0)
      {
        familyContainer.EtimMaterialDict = etimMaterialDict;
      }



      // CONNEKTORS
      if (componentFamilyContainer.ConnectionMethodFamilies != null)
      {
        // The collection is created but left empty; this route adds no connectors for the main
        // family.
        familyContainer.FamilyConnections = new FamilyConnectionCollection();
        
      }


      // NESTED FAMILIES
      if (componentFamilyContainer.NestedFamilyPartCollection != null)
      {
        familyContainer.NestedFamilies = new NestedFamilyCollection();
        // Nested families follow the Part route, except that port numbers are not swapped for
        // T-pieces, and nested connectors get no "dbcode".
        foreach (NestedFamilyPart nestedFamilyPart in componentFamilyContainer.NestedFamilyPartCollection.OrderByDescending(item=>item.Id))
        {
          NestedFamily nestedFamily = new NestedFamily();
          nestedFamily.PortNr = nestedFamilyPart.PosNr;
          if (nestedFamilyPart.Name.EndsWith(".rfa"))
          {
            // Remove it
            nestedFamilyPart.Name = nestedFamilyPart.Name.Substring(0, nestedFamilyPart.Name.Length - 4);
          }
          nestedFamily.FamilyName = nestedFamilyPart.Name;

          nestedFamily.Path = m_baseURL + nestedFamily.FamilyName + ".rfa";
          nestedFamily.Position = nestedFamilyPart.Position;

          if (nestedFamilyPart.PartSample != null)
          {
            // Containing teh nested class of a fitting
            FamilyContainer nestedContainer = GetFamilyContainer(nestedFamilyPart.PartSample, true, culture, "");
            nestedFamily.TypeName = nestedContainer != null ? nestedContainer.TypeName : nestedFamilyPart.GetTypeName();
            nestedFamily.ParameterValues = nestedContainer != null ? nestedContainer.ParameterValues : CreateNestedFamilyParameterDict(nestedFamilyPart);

            // Sub-Connections
            if (nestedFamilyPart.ConnectionMethodFamilies != null)
            {
              foreach (ConnectionMethodFamily connectionMethodFamily in nestedFamilyPart.ConnectionMethodFamilies)
              {
                if (nestedFamily.FamilyConnections == null)
                {
                  // Empty container (new)
                  nestedFamily.FamilyConnections = new FamilyConnectionCollection();
                }

                // The port is used as stored; there is no T-piece swap in the ETIM route.
                int portNumber = connectionMethodFamily.Port;


                if (!nestedFamily.FamilyConnections.Contains(portNumber))
                {
                  FamilyConnection familyConnection = new FamilyConnection();
                  familyConnection.PortNr = portNumber;
                  if (connectionMethodFamily.Name.EndsWith(".rfa"))
                  {
                    // Remove it
                    connectionMethodFamily.Name = connectionMethodFamily.Name.Substring(0, connectionMethodFamily.Name.Length - 4);
                  }
                  familyConnection.FamilyName = connectionMethodFamily.Name;
                  familyConnection.TypeName = connectionMethodFamily.TypeName.Trim();
                  if (nestedFamilyPart.PartSample.Material != null && !string.IsNullOrEmpty(nestedFamilyPart.PartSample.Material.Description) && familyConnection.TypeName.Contains(nestedFamilyPart.PartSample.Material.Description))
                  {
                    familyConnection.TypeName = familyConnection.TypeName.Replace(nestedFamilyPart.PartSample.Material.Description, "").Replace("  ", " ").Trim().ToLower();
                  }
                  familyConnection.Path = m_baseURL + familyConnection.FamilyName + ".rfa";

                  // Overwrite lookuptable value?
                  if (m_useLookUpTable)
                  {
                    // Same key as the Part route's lookupTableKey, declared locally because this
                    // overload has no lookup name of its own.
                    string lookupTableKey = "Lookup Table Name";

                    ParameterLink link = null;
                    if (!connectionMethodFamily.ParameterLinkCollection.Contains(lookupTableKey))
                    {
                      link = new ParameterLink("LOOKUPTABLE", lookupTableKey, "", RvtParameterType.STRING);
                      connectionMethodFamily.ParameterLinkCollection.Add(link);
                    }
                    else
                    {
                      link = connectionMethodFamily.ParameterLinkCollection[lookupTableKey];
                    }
                    if (link != null)
                    {
                      string lookupString = ReplaceIllegalChars("5-_ETIM_asm " + connectionMethodFamily.TypeNameLI);
                      link.Formula = "";
                      link.StringValue = lookupString;
                    }
                  }

                  // === Check FlangeType for tapping Connections
                  bool isTappingConnection = false;
                  Connector connector = nestedFamilyPart.PartSample.GetConnector(portNumber);
                  if (connector != null && connector.ConnectionMethod != null && connector.ConnectionMethod.Code.Equals("FLENSDIN"))
                  {
                    isTappingConnection = connector.ConnectionMethod.FlangeType == null || string.IsNullOrEmpty(connector.ConnectionMethod.FlangeType.Code);
                  }
                  // ==========
                  if (!isTappingConnection)
                  {
                    familyConnection.ParameterValues = CreateComponentParameterDict(portNumber, connectionMethodFamily);
                  }
                  // Add typename and path
                  nestedFamily.FamilyConnections.Add(familyConnection);
                }
              }
            }
          }
          else
          {
            nestedFamily.TypeName = nestedFamilyPart.GetTypeName();
            nestedFamily.ParameterValues = CreateNestedFamilyParameterDict(nestedFamilyPart);
          }

          if (!familyContainer.NestedFamilies.Contains(nestedFamily))
          {
            familyContainer.NestedFamilies.Add(nestedFamily);
          }
        }
      }



      #endregion
      #endregion
      // This container has no PartJSON; the source data sits in ProductSource.
      return familyContainer;
    }

    /// <summary>
    /// Get the definition of one material number of the product
    /// </summary>
    /// <param name="product"></param>
    /// <param name="materialNumber"></param>
    /// <returns></returns>
    private RalneFen.Definitions.EtimMaterialDefinition GetEtimMaterialDefinition(Product product, int materialNumber)
    {
      // Search order for slot n: dimension code "MAT"/"MATn", then the description "Materiaal
      // {n+1} t.b.v. BIM", then for n > 0 the slot 0 code "MAT", then "Materiaal 0 t.b.v. BIM".
      // For n = 2 the codes are "MAT2", "RAL2", "DEC2" and the description is "Materiaal 3 t.b.v.
      // BIM".
      RalneFen.Definitions.EtimMaterialDefinition material = null;
      // Slots outside 0 to 3 and a null product return null, which the caller writes out as empty
      // material parameters.
      if (product == null || materialNumber > 3 || materialNumber < 0)
      {
        return material;
      }

      string materialCode = materialNumber > 0 ? "MAT" + materialNumber : "MAT";

      string ralCode = materialNumber > 0 ? "RAL" + materialNumber : "RAL";
      string decorCode = materialNumber > 0 ? "DEC" + materialNumber : "DEC";

      bool zeroSwitched = false;
      bool useTemp = false;
      ProductFeature materialFeature = product.Features.Where(item => item.DimensionCode != null && item.DimensionCode.Equals(materialCode, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
      if (materialFeature == null)
      {
        string featureDescription = string.Format("Materiaal {0} t.b.v. BIM", materialNumber + 1);
        materialFeature = product.Features.Where(item => item.Description.Equals(featureDescription, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        // useTemp turns on the description-based fallbacks for RAL and decor below. It is set
        // whenever the dimension code lookup fails, whether or not the description lookup
        // succeeds.
        useTemp = true;
      }
      // For slots above 0 the slot 0 material is borrowed, and zeroSwitched records that.
      if (materialFeature == null)
      {
        if (materialNumber > 0)
        {
          materialFeature = product.Features.Where(item => item.DimensionCode != null && item.DimensionCode.Equals("MAT", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
          zeroSwitched = true;
        }
        // Reached whenever the dimension code lookup failed, because useTemp was set then.
        if (materialFeature == null && useTemp)
        {
          string featureDescription = string.Format("Materiaal {0} t.b.v. BIM", 0);
          materialFeature = product.Features.Where(item => item.Description.Equals(featureDescription, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }
        if (materialFeature == null)
        {
          return material;
        }
      }

      string baseMaterial = materialFeature.Value;
      int ralNr = 0;
      // Get RAL
      ProductFeature ralFeature = product.Features.Where(item => item.DimensionCode != null && item.DimensionCode.Equals(ralCode, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

      // RAL and decor keep their slot-specific codes even when the material was borrowed from slot
      // 0.
      if (ralFeature == null && useTemp)
      {
        string featureDescription = string.Format("RAL {0} t.b.v. BIM", materialNumber + 1);
        ralFeature = product.Features.Where(item => item.Description.Equals(featureDescription, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
      }

      if (ralFeature != null)
      {
        // A RAL value that does not parse, or no RAL feature at all, leaves 0. The caller then
        // writes "RAL 0" for a slot whose material exists.
        int.TryParse(ralFeature.Value, out ralNr);
      }


      // Get Texture

      string textureName = string.Empty;
      ProductFeature textureFeature = product.Features.Where(item => item.DimensionCode != null && item.DimensionCode.Equals(decorCode, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
      if (textureFeature == null && useTemp)
      {
        string featureDescription = string.Format("Decor {0} t.b.v. BIM", materialNumber + 1);
        textureFeature = product.Features.Where(item => item.Description.Equals(featureDescription, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
      }
      if (textureFeature != null)
      {
        textureName = textureFeature.Value;
      }
      // A slot that borrowed slot 0's material and has neither its own RAL nor its own decor
      // returns null, so it does not repeat slot 0's definition.
      if (zeroSwitched && ralFeature == null && textureFeature == null)
      {
        return material;
      }

      // An empty base material value still yields null here.
      material = CreateEtimMaterialDefinition(baseMaterial, ralNr, textureName);


      return material;
    }

    /// <summary>
    /// Get a ParameterDictionary from the etim object, converted using the 'toLower'syntax
    /// If no mapping is set int the data provider, then the data available in the etim object will be sufficient to internally use the data in the modeler and
    /// for instance in the typename
    /// </summary>
    /// <param name="etimObject"></param>
    /// <returns></returns>
    public Dictionary<string, string> GetEtimParamDict(Product etimProduct)
    {
      // Keys compare case-insensitively, so "description" and "Description" count as the same key.
      Dictionary<string, string> dictParams = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
      if (etimProduct == null)
      {
        return dictParams;
      }

      // These fixed keys use Dictionary.Add, which throws on a duplicate. They are distinct, and
      // null values are stored as given.
      dictParams.Add("productcode", etimProduct.Productcode);
      dictParams.Add("Description", etimProduct.Description);
      dictParams.Add("ETIM_group", etimProduct.ProductGroup);


      // ETIM data in all versions
      dictParams.Add("ETIM_klassecode_europa", etimProduct.ProductClassID);
      dictParams.Add("ETIM_description", etimProduct.ProductClassDescription);
      dictParams.Add("ETIM_series", etimProduct.EtimSeries);
      dictParams.Add("ETIM_type", etimProduct.Type);

      // Data to be used in the Revit modeler
      dictParams.Add("Manufacturer", etimProduct.ManufacturerName ?? string.Empty);
      dictParams.Add("GLN", etimProduct.ManufacturerGLN);
      dictParams.Add("GTIN", etimProduct.GTIN);
      dictParams.Add("GUID", etimProduct.ID);
      dictParams.Add("brand", etimProduct.Brand);
      dictParams.Add("Model", etimProduct.ProductModelCode);
      dictParams.Add("URL", etimProduct.Deeplink.ToString());

      // Determine color
      ProductFeature collectionColorName = etimProduct.Features.Where(item => item.ID.Equals("EF000007")).FirstOrDefault();
      if (collectionColorName != null)
      {
        // The colour feature value is lower-cased, trimmed and gets "-" for "_". "Zwart_Mat "
        // becomes "zwart-mat".
        dictParams.Add("color", collectionColorName.Value.ToLower().Trim().Replace("_", "-"));
      }

      // ETIM PARAMETERS 
      List<string> dimensionRanges = new List<string>() { "MAT", "MAT1", "MAT2", "MAT3", "RAL", "RAL1", "RAL2", "RAL3", "DEC", "DEC1", "DEC2", "DEC3" };

      // The loop runs after the fixed keys, so a feature whose key collides with one of them is
      // skipped.
      foreach (ProductFeature productFeature in etimProduct.Features)
      {
        // Skip the material stuff
        if (!string.IsNullOrEmpty(productFeature.DimensionCode) && dimensionRanges.Contains(productFeature.DimensionCode, StringComparer.InvariantCultureIgnoreCase))
        {
          continue;
        }
        // Key choice: the dimension code when present, otherwise "ETIM_" plus the description, or
        // "ETIM_" plus the feature ID when the description is empty. A feature described "Lengte"
        // without a dimension code gives "ETIM_Lengte".
        string key = string.IsNullOrEmpty(productFeature.DimensionCode) ? "ETIM_" + (string.IsNullOrEmpty(productFeature.Description) ? productFeature.ID : productFeature.Description) : productFeature.DimensionCode;
        // The first feature producing a given key wins; later duplicates are ignored.
        if (!dictParams.ContainsKey(key))
        {
          dictParams.Add(key, GetFeatureValue(productFeature));
        }
      }

      return dictParams;
    }

    private string GetFeatureValue(ProductFeature productFeature)
    {
      // Turns a feature value into the parameter text. Alphanumeric values pass through, numbers
      // are normalised to base units with a dot decimal, and logical values become "1" or "0".
      if (productFeature == null)
      {
        return string.Empty;
      }
      string value = productFeature.Value;
      string valueType = productFeature.Type;
      // A feature without a type is treated as alphanumeric when it has a value ID and as numeric
      // otherwise.
      if (string.IsNullOrEmpty(valueType))
      {
        if (!string.IsNullOrEmpty(productFeature.ValueID))
        {
          valueType = "A";
        }
        else
        {
          valueType = "N";
        }
      }
      switch (valueType)
      {
        case "A":
          value = productFeature.Value;
          break;
        case "N":
          // An empty numeric value is replaced by "0.00" on the feature itself, so it reads as 0
          // here and in later uses.
          if (string.IsNullOrEmpty(productFeature.Value))
          {
            productFeature.Value = "0.00";
          }
          double numericValue = 0;
          numericValue = Convert.ToDouble(productFeature.Value.Replace(",", "."), _numberProvider);
          
          if (!string.IsNullOrEmpty(productFeature.UnitOfMeasureEpistle))
          {
            // The unit is rewritten on the feature together with the conversion. 2.5 m gives 2500
            // mm, 1.5 kW gives 1500 W, 2 l/s gives 7.2 m³/h, 120 l/h gives 0.12 m³/h, 10 l/min
            // gives 0.6 m³/h and 2 inch gives 50.8 mm.
            switch (productFeature.UnitOfMeasureEpistle.ToLower())
            {
              case "m":
                numericValue *= 1000;
                productFeature.UnitOfMeasureEpistle = "mm";
                break;
              case "ma":
                // Milliamperes are divided by 1000, so 500 mA gives 0.5 A.
                numericValue = numericValue / 1000;
                productFeature.UnitOfMeasureEpistle = "A";
                break;
              case "kpa":
                numericValue = numericValue * 1000;
                productFeature.UnitOfMeasureEpistle = "Pa";
                break;
              case "kw":
              case "kva":
                numericValue = numericValue * 1000;
                productFeature.UnitOfMeasureEpistle = "W";
                break;
              case "l/s":
                numericValue = numericValue * 3.6;
                productFeature.UnitOfMeasureEpistle = "m³/h";
                break;
              case "l/h":
                numericValue = numericValue * 0.001;
                productFeature.UnitOfMeasureEpistle = "m³/h";
                break;
              case "l/min":
                numericValue = numericValue * 0.06;
                productFeature.UnitOfMeasureEpistle = "m³/h";
                break;
              case "inch":
                // IF Diameter: convert to mm
                numericValue = numericValue * 25.4;
                productFeature.UnitOfMeasureEpistle = "mm";
                break;
              default:
                // Geen omrekening noodzakelijk
                break;
            }
          }

          // ToString follows the current culture, so a comma decimal is turned back into a dot:
          // under nl-NL 2500,5 becomes "2500.5".
          value = numericValue.ToString().Replace(",", ".");
          break;
        case "L":
          // The accepted words are compared case-insensitively, except "1". Any other text,
          // including "0" or "nee", gives "0".
          bool result = productFeature.Value.Equals("1") || productFeature.Value.Equals("ja", StringComparison.InvariantCultureIgnoreCase) || productFeature.Value.Equals("yes", StringComparison.InvariantCultureIgnoreCase) || productFeature.Value.Equals("true", StringComparison.InvariantCultureIgnoreCase) || productFeature.Value.Equals("oui", StringComparison.InvariantCultureIgnoreCase) || productFeature.Value.Equals("si", StringComparison.InvariantCultureIgnoreCase) || productFeature.Value.Equals("sì", StringComparison.InvariantCultureIgnoreCase) || productFeature.Value.Equals("sí", StringComparison.InvariantCultureIgnoreCase) || productFeature.Value.Equals("tak", StringComparison.InvariantCultureIgnoreCase) || productFeature.Value.Equals("sim", StringComparison.InvariantCultureIgnoreCase) || productFeature.Value.Equals("ano", StringComparison.InvariantCultureIgnoreCase);
          value = result ? "1" : "0";

          break;
        case "R":
          string[] productValues;

          if (productFeature.Value.Contains("|"))
          {
            productValues = productFeature.Value.Split('|');
          }
          else
          {
            productValues = productFeature.Value.Split('-');
          }

          double.TryParse(productValues[0].Replace(",", "."), NumberStyles.Float, _numberProvider, out double minNumber);
          if (productValues.Length > 1)
          {
            double maxNumber = Convert.ToDouble(productValues[1].Replace(",", "."), _numberProvider);
          }
          break;

      }

      // Types other than A, N and L return the raw feature value.
      return value;
    }

    #region Translations
    /// <summary>
    /// Get the Part object for a specific language. If this translation fails, the original object is the safeguard, and returned
    /// </summary>
    /// <param name="part"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public Part GetTranslatedPart(Part part, string culture, string standardName)
    {
      // Returns a translated clone, or the original part when no translation applies or any step
      // throws.
      if (part == null)
      {
        return null;
      }
      // en-US Must be done (instead of a global repace because we MUST change only those word with the exact match (for instance Valve)
      // replace others fields with word borders (for instance Radiator Valve) 
      if (culture == "nl-NL" || (culture == "en-US" && !m_acceptedCulturesForSubPath.Contains("en-US")))
      {
        return part;
      }
      // Clone the part for translation, in case it goes wrong
      Part translatedPart = part.CloneValues();
      try
      {
        // Each field passes its own table code, code value and current description as the default.
        // The last argument is true for catalog fields and false for family, connection and nested
        // names.
        if (translatedPart.Type != null)
        {
          translatedPart.Type.Description = m_translationController.GetFieldTranslation("C003", translatedPart.Type.Code, "", culture, standardName, translatedPart.Type.Description, true);
        }
        if (translatedPart.SubType != null)
        {
          translatedPart.SubType.Description = m_translationController.GetFieldTranslation("C022", translatedPart.SubType.Code, "", culture, standardName, translatedPart.SubType.Description, true);
          if (translatedPart.SubType.Parent != null)
          {
            // The parent subtype reuses the already translated Type description when there is one.
            // Otherwise it is translated on its own.
            if (translatedPart.Type != null && !string.IsNullOrEmpty(translatedPart.Type.Description))
            {
              translatedPart.SubType.Parent.Description = translatedPart.Type.Description;
            }
            else
            {
              translatedPart.SubType.Parent.Description = m_translationController.GetFieldTranslation("C003", translatedPart.SubType.Parent.Code, "", culture, standardName, translatedPart.SubType.Parent.Description, true);
            }
          }
        }

        if (translatedPart.NodeImplementation != null)
        {
          translatedPart.NodeImplementation.Description = m_translationController.GetFieldTranslation("C004", translatedPart.NodeImplementation.Code, "", culture, standardName, translatedPart.NodeImplementation.Description, true);
        }
        if (translatedPart.Material != null)
        {
          translatedPart.Material.Description = m_translationController.GetFieldTranslation("C009", translatedPart.Material.Code, "", culture, standardName, translatedPart.Material.Description, true);
        }
        // Connections
        foreach (var connector in translatedPart.GetConnectors())
        {
          connector.ConnectionMethod.Description = m_translationController.GetFieldTranslation("C007", connector.ConnectionMethod.Code, "", culture, standardName, connector.ConnectionMethod.Description, true);
        }
        // Component information -> Derived from the parent.Type and subtype ==> This can be a long text, so no internal translation support yet
        if (translatedPart.ComponentPartFamily != null)
        {
          string newName = m_translationController.GetFieldTranslation("R188", translatedPart.ComponentPartFamily.Code, "", culture, standardName, translatedPart.ComponentPartFamily.Name, false);
          // When the family name changes, every occurrence of the old name in the path is replaced
          // as well. With path "HVAC\Bocht" and new name "Elbow", the path becomes "HVAC\Elbow".
          if (newName != translatedPart.ComponentPartFamily.Name)
          {
            translatedPart.ComponentPartFamily.Path = translatedPart.ComponentPartFamily.Path.Replace(translatedPart.ComponentPartFamily.Name, newName);
            translatedPart.ComponentPartFamily.Name = newName;
          }

          // nested componentfamilies can call be changed using the exact same method
          if (translatedPart.ComponentPartFamily.ConnectionMethodFamilies != null)
          {
            foreach (ConnectionMethodFamily connectionMethodFamily in translatedPart.ComponentPartFamily.ConnectionMethodFamilies)
            {
              // Connection family names are translated by their own code, like the component
              // family.
              connectionMethodFamily.Name = m_translationController.GetFieldTranslation("R188", connectionMethodFamily.Code, "", culture, standardName, connectionMethodFamily.Name, false);

              // Transfer the translation to the nested parts
              Connector connector = translatedPart.GetConnector(connectionMethodFamily.Port);
              if (connector != null)
              {
                // The connection type name is translated with the connection method code of the
                // connector on the same port. Ports without a connector keep their type name.
                connectionMethodFamily.TypeName = m_translationController.GetFieldTranslation("C007", connector.ConnectionMethod.Code, "", culture, standardName, connectionMethodFamily.TypeName, false);
              }

            }
          }

          // nested component families should replace the nested names
          if (translatedPart.ComponentPartFamily.NestedFamilyPartCollection != null)
          {
            foreach (NestedFamilyPart nestedFamilyPart in translatedPart.ComponentPartFamily.NestedFamilyPartCollection)
            {
              nestedFamilyPart.Name = m_translationController.GetFieldTranslation("R188", nestedFamilyPart.Code, "", culture, standardName, nestedFamilyPart.Name, false);

            }
          }
        }

      }
      catch
      {
        // Any exception during translation discards all partial changes and returns the original
        // part.
        translatedPart = part;
      }
      return translatedPart;


    }
    #endregion

    /// <summary>
    /// Get the lookup file for a specific piece or item
    /// </summary>
    /// <param name="part"></param>
    /// <param name="includeExtension"></param>
    /// <returns></returns>
    public string GetLookupName(Part part, bool includeExtension = false)
    {
      // The lookup name is the non-DRS type name, without the container's lookup parameter.
      // GetFamilyContainer computes it before translation and before the modeling standard is
      // refreshed.
      if (part == null)
      {
        return string.Empty;
      }

      Dictionary<string, string> paramDict = null;
      // A parameter dictionary, needed for %key% placeholders, is built only when the family
      // defines a TypeSyntax. Building it runs the family evaluator on the part and replaces
      // m_familyEvaluator.
      if (part.ComponentPartFamily != null && !string.IsNullOrEmpty(part.ComponentPartFamily.TypeSyntax))
      {
        paramDict = CreateParameterDict(part, string.Empty, string.Empty);
      }
      // Passing false always yields the topline syntax, independent of UseDRSTypeSyntax.
      string csvName = GetTypeName(part, paramDict, false);

      if (csvName == null)
      {
        csvName = string.Empty;
      }
      // ".csv" is appended only on request and only when missing, so "bocht pe" becomes "bocht
      // pe.csv".
      if (includeExtension && !string.IsNullOrEmpty(csvName) && !csvName.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
      {
        csvName += ".csv";
      }
      return csvName;
    }


    /// <summary>
    /// Get the description of the FamilyPart, incorporating manufacturer type and color
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    public string GetTypeName(Part part, Dictionary<string, string> rvtParameterDict, bool useDRS = false)
    {

      // Order of precedence: the modeling standard's syntax, then the component family's
      // TypeSyntax, then a fixed layout chosen by fitting versus non-fitting and DRS versus
      // topline. A null part gives "default".
      string typeName = "default";
      if (part == null)
      {
        return typeName;
      }

      // The manufacturer name is removed from the series, material and node description below, so
      // it appears only once in the name.
      string manufacturer = GetManufacturerDescription(part);

      string productSerie = (part.ProductSerie ?? "").Trim();
      string subType = String.Empty;
      if (!string.IsNullOrEmpty(manufacturer))
      {
        // The manufacturer is cut from the series together with a leading "-": manufacturer "Abc"
        // and series "Abc-Pro 40" leave "Pro 40".
        productSerie = productSerie.Replace(manufacturer, "").Trim();
        if (productSerie.StartsWith("-"))
        {
          productSerie = productSerie.Substring(1);
        }
      }

      string cataloguesubTypeDescription = (part.SubType != null ? part.SubType.Description : "");

      // Determine Material from part.Material and optionally overridden by the Etim Material (if present)
      string materialDescription = string.Empty;
      string nodeDescription = string.Empty;
      if (part.Material != null && !string.IsNullOrEmpty(part.Material.Description))
      {
        materialDescription = part.Material.Description;
      }
      string itemColor = string.Empty;
      // The pipe type suffix is added only when IsForPipeType is set and the addition text is not
      // empty. It is lower-cased and preceded by a space.
      string newInterfaceAddition = IsForPipeType && !string.IsNullOrEmpty(TypeNameAdditionOnPipeType) ? " " + TypeNameAdditionOnPipeType.ToLower() : "";

      if (part.EtimProduct != null)
      {
        ProductFeature colorFeature = part.EtimProduct.Features.Where(item => item.ID.Equals("EF000007")).FirstOrDefault();
        if (colorFeature != null)
        {
          string colorValueId = colorFeature.ValueID;
          string colorValue = colorFeature.Value;

          // For non-Dutch cultures with an ETIM value ID, the colour is fetched in Dutch unless a
          // parameter dictionary is given and DRS is on. If that lookup is empty, the feature's
          // own value is used. The test reads m_culture, not a method argument.
          if (!m_culture.Equals("nl-NL", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(colorValueId))
          {
            // Use drs notation
            if (rvtParameterDict == null || !useDRS)
            {
              colorValue = new EtEtimValueController().GetEtimValueDescription(colorValueId, "nl-NL");
              if (string.IsNullOrEmpty(colorValue))
              {
                colorValue = colorFeature.Value;
              }
            }
          }
          // The leading space lets the colour be appended straight after the material in the
          // fitting layouts.
          itemColor = " " + colorValue.ToLower();
        }
      }

      if (part.NodeImplementation != null)
      {
        nodeDescription = part.NodeImplementation.Description;
      }
      // Strip manufacturer code from item description
      if (manufacturer.Length > 0)
      {
        // The manufacturer is removed from the material with an exact replace. In the node
        // description it is removed with a case-insensitive Regex.Replace, where the name acts as
        // a regular expression pattern.
        materialDescription = materialDescription.Replace(manufacturer, "").Trim();
        nodeDescription = Regex.Replace(nodeDescription, manufacturer, "", RegexOptions.IgnoreCase).Trim();
      }
      // Strip material code from item description
      if (materialDescription.Length > 0 && nodeDescription.IndexOf(materialDescription, StringComparison.InvariantCultureIgnoreCase) > 0)
      {
        // The material is removed only when it appears after the first character of the node
        // description; a description that starts with the material keeps it.
        nodeDescription = Regex.Replace(nodeDescription, materialDescription, "", RegexOptions.IgnoreCase);
      }
      // Strip product serie from item description

      if (productSerie.Length > 0 && nodeDescription.IndexOf(productSerie, StringComparison.InvariantCultureIgnoreCase) >= 0)
      {
        // The series is removed wherever it appears, including at the start, again as a
        // case-insensitive regular expression.
        nodeDescription = Regex.Replace(nodeDescription, productSerie, "", RegexOptions.IgnoreCase);
      }
      // Clean up
      nodeDescription = nodeDescription.Replace("  ", " ").Trim();


      // PressureIncrement
      string pIncrement = string.Empty;
      // Only a pressure increment with a code and a value above 0 adds text, for example " PN16".
      if (part.PressureIncrement != null && !string.IsNullOrEmpty(part.PressureIncrement.Code) && part.PressureIncrement.Increment > 0)
      {
        pIncrement = " PN" + part.PressureIncrement.Increment;
      }



      Dictionary<string, string> replacementTypeDict = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
      if (useDRS)
      {
        // In DRS names the placeholder manufacturers "ontwerp", "<nvt>" and "diversen" become
        // "gen".
        if (manufacturer.ToLower().Equals("ontwerp") || manufacturer.ToLower().Equals("<nvt>") || manufacturer.ToLower().Equals("diversen"))
        {
          manufacturer = "gen";
        }
      }


      // Underscores become "-" in every value, because in DRS names "_" separates the description,
      // manufacturer and size sections.
      replacementTypeDict.Add("_manufacturer", string.IsNullOrEmpty(manufacturer) ? "" : manufacturer.Replace("_", "-"));
      replacementTypeDict.Add("_productSeries", string.IsNullOrEmpty(productSerie) ? "" : productSerie.Replace("_", "-"));
      replacementTypeDict.Add("_productType", part.EtimProduct != null ? part.EtimProduct.Type : "");
      replacementTypeDict.Add("_subtype", string.IsNullOrEmpty(cataloguesubTypeDescription) ? "" : cataloguesubTypeDescription.Replace("_", "-"));
      replacementTypeDict.Add("_material", string.IsNullOrEmpty(materialDescription) ? "" : materialDescription.Replace("_", "-"));
      replacementTypeDict.Add("_nodeImplementation", string.IsNullOrEmpty(nodeDescription) ? "" : nodeDescription.Replace("_", "-"));
      replacementTypeDict.Add("_pressureIncrement", string.IsNullOrEmpty(pIncrement) ? "" : pIncrement.Replace("_", "-"));

      replacementTypeDict.Add("_shortDescription", string.IsNullOrEmpty(part.ShortDescription) ? "" : part.ShortDescription.Replace("_", "-"));
      replacementTypeDict.Add("_sizeDescription", string.IsNullOrEmpty(part.SizeDescription) ? "" : part.SizeDescription.Replace("_", "-"));

      replacementTypeDict.Add("_color", string.IsNullOrEmpty(itemColor) ? "" : itemColor.Trim().Replace("_", "-"));
      replacementTypeDict.Add("_articlecode", part.ArticleNr);

      if (rvtParameterDict != null)
      {
        // The family parameters are merged into the syntax dictionary, so a standard's %key%
        // placeholders can use both the fixed "_..." keys and any family parameter name.
        replacementTypeDict.AddRange(rvtParameterDict, true);
      }

      bool continueAdjustment = false;

      if (m_modelingStandard != null)
      {
        // Fittings use the fittings syntax, and only when a parameter dictionary was passed. A
        // fitting with an empty fittings syntax does not fall back to the general syntax.
        if (part.Domain.Code.Equals(Domain.Hulpstuk.Code) && rvtParameterDict != null)
        {
          if (!string.IsNullOrEmpty(m_modelingStandard.TypeNameSyntaxFittings))
          {
            typeName = GetTypeNameFromSyntax(m_modelingStandard.TypeNameSyntaxFittings, replacementTypeDict);
            continueAdjustment = !string.IsNullOrEmpty(typeName);
          }
        }
        else if (!string.IsNullOrEmpty(m_modelingStandard.TypeNameSyntax))
        {
          typeName = GetTypeNameFromSyntax(m_modelingStandard.TypeNameSyntax, replacementTypeDict);
          // Radiators get their RadType appended to a syntax-built name, for example "... 22".
          if (!string.IsNullOrEmpty(typeName) && part is Radiator)
          {
            Radiator radiatorPart = part as Radiator;
            typeName = typeName + " " + radiatorPart.RadType;
          }
          continueAdjustment = !string.IsNullOrEmpty(typeName);
        }
      }
      if (continueAdjustment)
      {
        // Typename created by syntax
        return typeName;
      }

      // The family TypeSyntax is used only with a non-empty dictionary. GetLookupName and the
      // first GetFamilyContainer call may pass null or an empty dictionary and fall through to the
      // fixed layouts.
      if (part.ComponentPartFamily != null && !string.IsNullOrEmpty(part.ComponentPartFamily.TypeSyntax) && rvtParameterDict != null && rvtParameterDict.Count > 0)
      {
        // Replace on syntax from the componentfamily
        typeName = part.ComponentPartFamily.TypeSyntax;
        // Splitting on '%' puts placeholder names at the odd indexes. "%Manufacturer%
        // %afmetingomschrijving%" gives keys at 1 and 3. A missing key becomes "-", so with
        // Manufacturer "Abc" and no size the result is "abc -".
        string[] replaceKeys = typeName.Split('%');
        for (int i = 1; i < replaceKeys.Length; i += 2)
        {
          string replaceValue = "-";
          if (rvtParameterDict != null && rvtParameterDict.ContainsKey(replaceKeys[i]))
          {
            replaceValue = rvtParameterDict[replaceKeys[i]];
          }
          typeName = typeName.Replace(
              string.Format("%{0}%", replaceKeys[i])
              , replaceValue);
        }

        // Unlike the fixed layouts, this result is lower-cased and gets "_" for the default
        // illegal characters, including '"'.
        return ReplaceIllegalChars(typeName.ToLower());

      }

      // Domain must be set at this point; the fitting test uses it directly.
      if (part.Domain.Code.Equals(Domain.Hulpstuk.Code))
      {
        if (useDRS)
        {
          // DRS fitting layout: subtype, series, node and material, then colour and pipe suffix,
          // then "_" and the manufacturer, all lower case. Subtype "Bocht", node "90°", material
          // "PE", colour "zwart" and manufacturer "Abc" give "bocht 90° pe zwart_abc".
          typeName = ((cataloguesubTypeDescription + (cataloguesubTypeDescription.Length.Equals(0) ? "" : " ")
            + productSerie + (productSerie.Length.Equals(0) ? "" : " ")
            + subType + (subType.Length.Equals(0) ? "" : " ")
            + nodeDescription + (nodeDescription.Length.Equals(0) ? "" : " ")
            + materialDescription).Replace("_", "-")
            + itemColor
            + newInterfaceAddition
            + (manufacturer.Length.Equals(0) ? "" : "_")
            + manufacturer).ToLower();
          // In DRS names illegal characters become "-", so the "_" section separators stay
          // unambiguous.
          typeName = ReplaceIllegalChars(typeName, "\\<>/?':;*|,=[]"
            , "-");
        }
        else
        {
          // Topline fitting layout keeps the original case, with the manufacturer first: "Abc
          // Bocht 90° PE zwart".
          typeName = manufacturer
            + (manufacturer.Length.Equals(0) ? "" : " ")
            + productSerie
            + (productSerie.Length.Equals(0) ? "" : " ")
            + subType
            + (subType.Length.Equals(0) ? "" : " ")
            + cataloguesubTypeDescription
            + (cataloguesubTypeDescription.Length.Equals(0) ? "" : " ")
            + nodeDescription
            + (nodeDescription.Length.Equals(0) ? "" : " ")
            + materialDescription
            + itemColor
            + newInterfaceAddition;
          typeName = ReplaceIllegalChars(typeName, "\\<>/?':;*|,=[]");
        }
      }
      else
      {
        if (useDRS)
        {
          // DRS non-fitting layout: "subtype series shortdescription+PN_manufacturer_size" in
          // lower case. Subtype "Kogelkraan", short description "KK", " PN16", manufacturer "Abc"
          // and size "DN25" give "kogelkraan kk pn16_abc_dn25".
          typeName = ((
            cataloguesubTypeDescription + (cataloguesubTypeDescription.Length.Equals(0) ? "" : " ")
            + productSerie + (productSerie.Length.Equals(0) ? "" : " ")
            + subType + (subType.Length.Equals(0) ? "" : " ")
            + part.ShortDescription
            + pIncrement)
             .Replace("_", "-")
             + (manufacturer.Length.Equals(0) ? "" : "_")
             + manufacturer
             + "_"
             + part.SizeDescription.Replace("_", "-")
             ).ToLower();
          typeName = ReplaceIllegalChars(typeName, "\\<>/?':;*|,=[]"
            , "-");
        }
        else
        {
          // Topline non-fitting layout puts spaces around the manufacturer and size even when the
          // series is empty: "Abc KK PN16 DN25".
          typeName = manufacturer
            + " " + productSerie
            + ((productSerie.Length.Equals(0) ? "" : " "))
            + subType
            + ((subType.Length.Equals(0) ? "" : " "))
            + part.ShortDescription + pIncrement
            + " " + part.SizeDescription;
          typeName = ReplaceIllegalChars(typeName, "\\<>/?':;*|,=[]");
        }

        // In the fixed layouts only non-fitting radiators get RadType appended.
        if (part is Radiator)
        {
          Radiator radiatorPart = part as Radiator;
          typeName = typeName + " " + radiatorPart.RadType;
        }

      }
      // The final pass uses the default set, which also contains '"' (the layout-specific sets do
      // not), so a double quote left over becomes "_".
      return ReplaceIllegalChars(typeName.Trim());
    }

    /// <summary>
    /// Extra get typename syntax from Standard modeling syntax
    /// </summary>
    /// <param name="nameSyntax"></param>
    /// <param name="parameterDict"></param>
    /// <returns></returns>
    private string GetTypeNameFromSyntax(string nameSyntax, Dictionary<string, string> parameterDict)
    {
      // Returns an empty string for an empty syntax or an empty dictionary. The callers then fall
      // through to the next naming method.
      string typeName = string.Empty;

      if (string.IsNullOrEmpty(nameSyntax) || parameterDict == null || parameterDict.Count.Equals(0))
      {
        return typeName;
      }
      // Replace on syntax from the componentfamily
      typeName = nameSyntax;
      // Odd indexes after splitting on '%' are placeholder names. A key missing from the
      // dictionary becomes an empty string here, not "-" as in the TypeSyntax path.
      string[] replaceKeys = typeName.Split('%');
      for (int i = 1; i < replaceKeys.Length; i += 2)
      {
        string replaceValue = "";
        if (parameterDict != null && parameterDict.ContainsKey(replaceKeys[i]))
        {
          replaceValue = parameterDict[replaceKeys[i]];
        }
        typeName = typeName.Replace(
          string.Format("%{0}%", replaceKeys[i])
          , replaceValue);
      }
      // One pass collapses double spaces left by empty placeholders. With "%_manufacturer%
      // %_subtype% %_material%" and an empty subtype, "abc  pe" becomes "abc pe".
      typeName = typeName.Replace("  ", " ");
      return ReplaceIllegalChars(typeName.ToLower(), "\\<>/?':;*|,=[]"
            , "-");
    }

    /// <summary>
    /// Public method for getting description for a family based on an Etiam Product
    /// </summary>
    /// <param name="family"></param>
    /// <param name="etimObject"></param>
    /// <returns></returns>
    public string GetTypeNameFromEtim(ComponentPartFamily componentPartFamily, Dictionary<string, string> typenameParams, Product product, bool useDRS = false)
    {
      // The ETIM counterpart of GetTypeName, with the same precedence. Fittings are recognised by
      // the ETIM class list instead of the Hulpstuk domain.
      string typeName = "default";
      if (product == null)
      {
        return typeName;
      }

      bool continueAdjustment = false;
      // m_modelingStandard is whatever the last Part conversion set; this method never loads one.
      if (m_modelingStandard != null)
      {
        // Classes in m_etimFittingClasses use the fittings syntax, and only when it is not empty.
        if (m_etimFittingClasses.Contains(product.ProductClassID))
        {
          if (!string.IsNullOrEmpty(m_modelingStandard.TypeNameSyntaxFittings))
          {
            typeName = GetTypeNameFromSyntax(m_modelingStandard.TypeNameSyntaxFittings, typenameParams);
            continueAdjustment = !string.IsNullOrEmpty(typeName);
          }
        }
        else if (!string.IsNullOrEmpty(m_modelingStandard.TypeNameSyntax))
        {
          typeName = GetTypeNameFromSyntax(m_modelingStandard.TypeNameSyntax, typenameParams);
          continueAdjustment = !string.IsNullOrEmpty(typeName);
        }
      }
      if (continueAdjustment)
      {
        // Typename created by syntax
        return typeName;
      }

      // Placeholders are resolved from typenameParams, the dictionary built by GetEtimParamDict,
      // with "-" for a missing key.
      if (componentPartFamily != null && !string.IsNullOrEmpty(componentPartFamily.TypeSyntax) && typenameParams != null && typenameParams.Count > 0)
      {
        // Replace on syntax from the componentfamily
        typeName = componentPartFamily.TypeSyntax;
        string[] replaceKeys = typeName.Split('%');
        for (int i = 1; i < replaceKeys.Length; i += 2)
        {
          string replaceValue = "-";
          if (typenameParams != null && typenameParams.ContainsKey(replaceKeys[i]))
          {
            replaceValue = typenameParams[replaceKeys[i]];
          }
          typeName = typeName.Replace(
              string.Format("%{0}%", replaceKeys[i])
              , replaceValue);
        }

        return ReplaceIllegalChars(typeName.ToLower());

      }

      // GetDictValue turns missing or null entries into empty strings, so the layouts below can
      // concatenate without null checks.
      string manufacturer = GetDictValue(typenameParams, "Manufacturer");

      // A non-empty GTIN gets a leading space. When it is empty, the product code is used in its
      // place in the non-fitting layouts.
      string gtin = GetDictValue(typenameParams, "GTIN");
      if (!string.IsNullOrEmpty(gtin))
      {
        gtin = " " + gtin;
      }

      if (m_etimFittingClasses.Contains(product.ProductClassID))
      {
        if (useDRS)
        {
          // DRS fitting layout is "description_manufacturer" in lower case: "Bocht 90" from "Abc"
          // gives "bocht 90_abc".
          typeName = (GetDictValue(typenameParams, "Description") + (manufacturer.Length.Equals(0) ? "" : "_")
          + manufacturer).ToLower();
          typeName = ReplaceIllegalChars(typeName, "\\<>/?':;*|,=[]"
              , "-");
        }
        else
        {
          typeName = manufacturer
          + " " + GetDictValue(typenameParams, "Description");
          typeName = ReplaceIllegalChars(typeName, "\\<>/?':;*|,=[]");
        }
      }
      else
      {
        if (useDRS)
        {
          // DRS non-fitting layout: description, GTIN (or product code), then "_" and the
          // manufacturer. "Kabel", GTIN "8712345" and "Abc" give "kabel 8712345_abc".
          typeName = (GetDictValue(typenameParams, "Description")
          + (string.IsNullOrEmpty(gtin) ? " " + GetDictValue(typenameParams, "productcode") : gtin)
          + (string.IsNullOrEmpty(manufacturer) ? "" : "_") + manufacturer
          ).ToLower();
          typeName = ReplaceIllegalChars(typeName, "\\<>/?':;*|,=[]"
              , "-");
        }
        else
        {
          // Topline non-fitting layout keeps case and puts the manufacturer first: "Abc Kabel
          // 8712345".
          typeName = manufacturer
          + " " + GetDictValue(typenameParams, "Description")
          + (string.IsNullOrEmpty(gtin) ? " " + GetDictValue(typenameParams, "productcode") : gtin);
          typeName = ReplaceIllegalChars(typeName, "\\<>/?':;*|,=[]");
        }
      }

      // The final pass turns any remaining default illegal character, such as '"', into "_".
      return ReplaceIllegalChars(typeName.Trim());
    }

    /// <summary>
    /// Get a dictionary value
    /// </summary>
    /// <param name="dictValues"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    private string GetDictValue(Dictionary<string, string> dictValues, string name)
    {
      // A null dictionary, a missing key and a null value all give an empty string, never null.
      string returnString = string.Empty;
      if (dictValues == null)
      {
        return returnString;
      }
      if (dictValues.ContainsKey(name))
      {
        returnString = dictValues[name];
        if (returnString == null)
        {
          returnString = string.Empty;
        }
      }

      return returnString;
    }

    #region Internal Methods for Part => RalneFen.Definitions

    /// <summary>
    /// Get the material definition for a specific part (HS Object)
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    private MaterialDefinition GetMaterialDefinitionForPart(Part part, string culture)
    {
      // Returns null only when the part or its material is missing. A material unknown to the
      // standard table still gives a definition, possibly with only RGBColor set.
      MaterialDefinition material = null;

      if (part != null && part.Material != null)
      {
        RvtMaterial hsMaterial = new RvtMaterialController().getMaterialForHSMaterial(part.Material);
        material = new MaterialDefinition();
        // HS Material known
        if (hsMaterial != null)
        {
          string materialName = hsMaterial.Description;
          material.Code = hsMaterial.Code;
          // The material name is translated under the same culture rule as GetTranslatedPart. An
          // empty translation keeps the standard description.
          if (culture != "nl-NL" && !(culture == "en-US" && !m_acceptedCulturesForSubPath.Contains("en-US")))
          {
            string newName = m_translationController.GetFieldTranslation("R137", hsMaterial.Code, "", culture, "", hsMaterial.Description, true);
            if (!string.IsNullOrEmpty(newName))
            {
              materialName = newName;
            }
          }
          material.CutPatternColor = hsMaterial.CutPatternColor;
          material.Description = materialName;
          material.MaterialName = materialName;
          material.Shininess = hsMaterial.Shininess;
          material.Smoothness = hsMaterial.Smoothness;
          material.SurfaceColor = hsMaterial.SurfaceColor;
          material.TextureName = hsMaterial.TextureName;
          material.Transparency = hsMaterial.Transparency;
          material.RGBColor = hsMaterial.RGBColor;
        }
        else
        {
          // HS material code is unknown in RVT standards. Because information is required
          // for the container, the HS Material = a CAD material will be selected because Carat
          // knows this HS Material definition
          MaterialController ctrl = new MaterialController();
          // The CAD material is looked up once and cached on the part's Material, so later
          // conversions of the same part skip the lookup.
          if (part.Material.CadMaterial == null)
          {
            part.Material.CadMaterial = ctrl.getCADMaterial(part.Material.Code, true);
          }
          // Only list number availability
          if (part.Material.CadMaterial != null)
          {
            material.RGBColor = part.Material.CadMaterial.RGBColor;
          }
        }

      }
      return material;

    }

    /// <summary>
    /// Create a MaterialDefinitiontFrom an RGB color expression string: 5,5,5
    /// </summary>
    /// <param name="rgbValue"></param>
    /// <returns></returns>
    private MaterialDefinition CreateMaterialDefinition(string rgbValue)
    {
      if (string.IsNullOrEmpty(rgbValue))
      {
        return null;
      }
      // At least three comma-separated parts are required: "5,5,5" passes and "5,5" returns null.
      // Extra parts are not rejected here.
      string[] rgbElements = rgbValue.Split(',');

      if (rgbElements.Length < 3)
      {
        return null;
      }
      MaterialDefinition pattern = new MaterialDefinition();
      pattern.RGBColor = rgbValue;
      // The colour is parsed through a temporary definition, and a new definition is created from
      // it. Its Description repeats the input, for example "RGB Color 5,5,5".
      MaterialDefinition material = MaterialDefinition.CreateFromColor(pattern.GetColor());
      material.Description = string.Format("RGB Color {0}", rgbValue);

      return material;
    }

    /// <summary>
    /// Create an ETIM Material definition from the ETIM Values
    /// </summary>
    /// <param name="ralNumber"></param>
    /// <param name="textureName"></param>
    /// <returns></returns>
    private EtimMaterialDefinition CreateEtimMaterialDefinition(string baseMaterial, int ralNumber, string textureName)
    {
      // A slot without a base material gives no definition, even if RAL or decor values exist.
      if (string.IsNullOrEmpty(baseMaterial))
      {
        return null;
      }

      return new EtimMaterialDefinition()
      {
        BaseMaterialName = baseMaterial,
        RALNumber = ralNumber,
        TextureName = textureName
      };
    }

    /// <summary>
    /// Determine type name for the FamilyContainer
    /// </summary>
    /// <param name="familyContainer"></param>
    /// <param name="part"></param>
    private void SetFamilyPartType(FamilyContainer familyContainer, Part part)
    {
      if (familyContainer == null || part == null)
      {
        return;
      }

      // A type with Id 0 is reloaded by its code. If it is still 0 afterwards, PartType is left
      // unset.
      if (part.Type.Id.Equals(0))
      {
        part.Type = new PartTypeController().getPartType(part.Type.Id, part.Type.Code);
      }
      if (part.Type.Id.Equals(0))
      {
        return;
      }
      // The numeric type Id is cast directly to the FLPartType enum, so both rely on the same
      // numbering.
      familyContainer.PartType = (FLPartType)part.Type.Id;
    }

    /// <summary>
    /// Get the string value of a double with comma syntax instead of the dot syntax.
    /// Preperation for Revit to be ready to handle national instead of US syntax
    /// </summary>
    /// <param name="doubleValue"></param>
    /// <returns></returns>
    private string GetStringValue(double doubleValue)
    {
      // 12.5 becomes "12,5" whichever culture formats it, because a dot is turned into a comma.
      string stringValue = doubleValue.ToString();
      stringValue = stringValue.Replace(".", ",");
      return stringValue;
    }

    #region Create Dictionaries

    #region PartLevel

    /// <summary>
    /// Create a parameter Dictionary for a Part (by ParameterLinks)
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    private Dictionary<string, string> CreateParameterDict(Part part, string typeName, string familyName)
    {
      // Keys are case-insensitive, and Add2Dictionary keeps the first value per key. The family's
      // parameter links are added first, so they take precedence over the fixed parameters added
      // later.
      Dictionary<string, string> parameterDictionary = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

      if (part == null || part.ComponentPartFamily == null || part.ComponentPartFamily.ParameterLinkCollection == null)
      {
        return parameterDictionary;
      }

      // A new evaluator is created and run on the part before its links are read, and kept in
      // m_familyEvaluator. CreateComponentParameterDict then uses the same instance for this
      // part's connectors.
      m_familyEvaluator = new FamilyEvaluator();
      m_familyEvaluator.Evaluate(part);
      foreach (ParameterLink paraLink in part.ComponentPartFamily.ParameterLinkCollection)
      {
        if (paraLink != null)
        {
          if (string.IsNullOrEmpty(paraLink.ParameterNaam))
          {
            continue;
          }
          string key = paraLink.ParameterNaam;
          switch (paraLink.ParameterType)
          {
            case Obsatia.Technics.Catalog.RvtParameterType.DOUBLE:
              Add2Dictionary(parameterDictionary, key, GetStringValue(paraLink.NumValue));
              break;
            case Obsatia.Technics.Catalog.RvtParameterType.INTEGER:
            case Obsatia.Technics.Catalog.RvtParameterType.BOOL:
              Add2Dictionary(parameterDictionary, key, paraLink.NumValue.ToString());
              break;
            case Obsatia.Technics.Catalog.RvtParameterType.STRING:
              Add2Dictionary(parameterDictionary, key, paraLink.StringValue);
              break;
            case Obsatia.Technics.Catalog.RvtParameterType.FORMULA:
              // A formula still containing '%' is passed on as text. Otherwise its numeric value
              // is written with a decimal comma.
              if (paraLink.StringValue.Contains("%"))
              {
                Add2Dictionary(parameterDictionary, key, paraLink.StringValue);
              }
              else
              {
                Add2Dictionary(parameterDictionary, key, GetStringValue(paraLink.NumValue));
              }
              break;
            default:
              // Other types use NumValue.ToString() without comma conversion, unlike DOUBLE and
              // FORMULA.
              Add2Dictionary(parameterDictionary, key, paraLink.NumValue.ToString());
              break;
          }
        }
      }

      #region Technics parameters (not derived from ComponentPartFamily parameterLinkCollection

      // Artikelnummer: Soms EANNUMBER = Shortdescription, dan gebruik artikelnummer
      string artikelnummer = string.Empty;
      // When the EAN number equals the short description and an article number exists, the article
      // number is used. Otherwise the short description is used, falling back to the article
      // number when it is empty.
      if (part.EANNumber != null && part.EANNumber.Equals(part.ShortDescription) && !string.IsNullOrEmpty(part.ArticleNr))
      {
        artikelnummer = part.ArticleNr;
      }
      else
      {
        artikelnummer = !string.IsNullOrEmpty(part.ShortDescription) ? part.ShortDescription : part.ArticleNr;
      }
      Add2Dictionary(parameterDictionary, "artikelnummer", artikelnummer);

      // An empty Guid adds no "GUID" entry.
      if (part.PartGuid != Guid.Empty)
      {
        Add2Dictionary(parameterDictionary, "GUID", part.PartGuid.ToString());
      }
      Add2Dictionary(parameterDictionary, "GTIN", part.EANNumber);

      // Manufacturer
      string manufacturerName = GetManufacturerDescription(part);
      Add2Dictionary(parameterDictionary, "Manufacturer", manufacturerName);
      // The GLN comes from the ETIM product only when the part has no Manufacturer. With a
      // Manufacturer, its GLN is used even when empty.
      if (part.Manufacturer == null && part.EtimProduct != null)
      {
        if (!string.IsNullOrEmpty(part.EtimProduct.ManufacturerGLN))
        {
          Add2Dictionary(parameterDictionary, "GLN", part.EtimProduct.ManufacturerGLN);
        }
      }
      else if (part.Manufacturer != null)
      {
        Add2Dictionary(parameterDictionary, "GLN", part.Manufacturer.GLN);
      }

      // Model
      string modelName = string.Empty;
      if (part.SubType != null)
      {
        modelName = part.SubType.Description + (part.NodeImplementation != null ? " " + part.NodeImplementation.Description : "");
      }
      // For radiator connection sets the model reads "type subtype node size".
      if (part.Type != null && part.Type.Code.Equals(PartType.RadiatorConnectionSet.Code))
      {
        // Compose special animation for Product View
        modelName = part.Type.Description + " " + modelName + " " + part.SizeDescription;
      }
      Add2Dictionary(parameterDictionary, "Model", modelName);

      // SubType Description without node implementation description etc
      Add2Dictionary(parameterDictionary, "subtype", part.SubType != null ? part.SubType.Description : "");


      // Afmetingomschrijving
      string descriptionDimension = string.Empty;

      string afmetingOmschrijving = part.SizeDescription.Trim();

      // Domain must be set; fittings get a different size text, URL keys and Description below.
      bool isFitting = part.Domain.Code.Equals(Domain.Hulpstuk.Code);
      if (isFitting)
      {
        if (string.IsNullOrEmpty(afmetingOmschrijving))
        {
          afmetingOmschrijving = part.Description;
          // Add size reducer
          Connector refConnector = part.GetConnector(part.GetFirstUsedPort());
          if (refConnector != null)
          {
            afmetingOmschrijving += " " + refConnector.Dimension;
          }
        }
        // Remove angle
        string angleExpression = string.Format(" {0}°", part.Angle);
        // The angle text is removed, so with angle 90 "Bocht 90° 110" becomes "Bocht 110".
        if (afmetingOmschrijving.Contains(angleExpression))
        {
          afmetingOmschrijving = afmetingOmschrijving.Replace(angleExpression, "");
        }

        // If empty, revit will fill it otherwise
        if (string.IsNullOrEmpty(afmetingOmschrijving))
        {
          // The single space keeps the entry from being skipped by the check below; after
          // trimming, the stored value is an empty string.
          afmetingOmschrijving = " ";
        }
      }

      // Non-fittings with an empty size description get no "afmetingomschrijving" entry.
      if (!string.IsNullOrEmpty(afmetingOmschrijving))
      {
        Add2Dictionary(parameterDictionary, "afmetingomschrijving", afmetingOmschrijving.Replace("  ", " ").Trim());
      }

      // Uitvoering_code
      if (part.NodeImplementation != null && part.NodeImplementation.RevitImplementationNumber > 0)
      {
        Add2Dictionary(parameterDictionary, "uitvoering_code", part.NodeImplementation.RevitImplementationNumber.ToString());
      }

      // Product URL from data provider. Modelers may prefer this above the URLs behind the code blocks
      Add2Dictionary(parameterDictionary, "product_URL", part.URL);

      // URL to data provider
      if (!string.IsNullOrEmpty(part.URL) && !isFitting)
      {
        Add2Dictionary(parameterDictionary, "URL", part.URL);
      }
      // Fittings store the part URL under "URL_2ba" even when it is empty. Non-fittings get
      // "URL_2ba" only when the ETIM brand matches "2ba", built from a fixed address plus the ETIM
      // product ID.
      if (isFitting)
      {
        Add2Dictionary(parameterDictionary, "URL_2ba", part.URL);
      }
      else
      {
        // URL to 2BA only.
        if (part.EtimProduct != null && !string.IsNullOrEmpty(part.EtimProduct.Brand))
        {
          if (part.EtimProduct.Brand.Equals("2ba", StringComparison.InvariantCultureIgnoreCase))
          {
            Add2Dictionary(parameterDictionary, "URL_2ba", "https://bb.2ba.nl/default.aspx?surl=zr.aspx%3Fguid%3D" + part.EtimProduct.ID);
          }
        }
      }

      // Pressure increment: Ensure this is never undefined
      if (part.PressureIncrement != null && part.PressureIncrement.Increment > 0)
      {
        // Parts without a positive pressure increment get "0", so the key is always present.
        Add2Dictionary(parameterDictionary, "druktrap_code", part.PressureIncrement.Increment.ToString());
      }
      else
      {
        Add2Dictionary(parameterDictionary, "druktrap_code", "0");
      }

      // LOD Niveau
      Add2Dictionary(parameterDictionary, "lod_niveau", "LOD400");


      #region Part Type Differentiation

      if (part is Pump)
      {
        Pump pump = part as Pump;
        // Pump values are written only when positive. Only the rated current goes through
        // GetStringValue with a decimal comma.
        if (pump.Debiet > 0)
        {
          Add2Dictionary(parameterDictionary, "nominaal debiet", pump.Debiet.ToString());
        }

        if (pump.Opvoerhoogte > 0)
        {
          Add2Dictionary(parameterDictionary, "opvoerhoogte bij nom debiet", pump.Opvoerhoogte.ToString());
        }

        if (pump.EVermogen > 0)
        {
          Add2Dictionary(parameterDictionary, "elektrisch_vermogen", pump.EVermogen.ToString());
        }

        if (pump.INom > 0)
        {
          Add2Dictionary(parameterDictionary, "nominale stroom", GetStringValue(pump.INom));
        }

        if (pump.Toerental > 0)
        {
          Add2Dictionary(parameterDictionary, "toerental", pump.Toerental.ToString());
        }
      }
      else if (part is Armatuur)
      {
        Armatuur lamp = part as Armatuur;
        if (lamp.NumLampen > 0)
        {
          Add2Dictionary(parameterDictionary, "aantal_lampen", lamp.NumLampen.ToString());
        }

        if (lamp.Vermogen > 0)
        {
          Add2Dictionary(parameterDictionary, "lampvermogen", GetStringValue(lamp.Vermogen));
        }

        if (!string.IsNullOrEmpty(lamp.LampType))
        {
          Add2Dictionary(parameterDictionary, "lamptype", lamp.LampType);
        }
      }
      else if (part is Radiator)
      {
        Radiator radiator = part as Radiator;
        string availableConnectors = string.Empty;
        foreach (Connector connector in radiator.GetConnectors())
        {

          // Radiator ports are joined with ';', for example "1;2;4".
          if (availableConnectors.Length > 0)
          {
            availableConnectors += ";";
          }

          availableConnectors += connector.Port;

        }
        Add2Dictionary(parameterDictionary, "availableconnectors", availableConnectors);

        Add2Dictionary(parameterDictionary, "afgifte_442", GetStringValue(radiator.Capacity));

        //// Vraag 30-09-2021 Vervanging van radiatoren: Waar nodig, hetzelfde type invullen als die van de plaatsende radiator
        parameterDictionary["Model"] = string.Format("{0} {1}", radiator.Model, radiator.RadType);

        // The radiator type is appended to the size once, so "600x1000" with RadType "22" becomes
        // "600x1000x22". The indexer writes below replace values already present, unlike
        // Add2Dictionary.
        if (!afmetingOmschrijving.EndsWith("x" + radiator.RadType))
        {
          afmetingOmschrijving = afmetingOmschrijving + "x" + radiator.RadType;
        }
        parameterDictionary["afmetingomschrijving"] = afmetingOmschrijving;

        // Radiators without an ETIM product keep this "manufacturer model size" text as their
        // Description, because the else branch below skips them.
        descriptionDimension = string.Format("{0} {1} {2}", manufacturerName, radiator.Model, part.SizeDescription);
      }





      #endregion


      #endregion

      #region Annotation Parameters

      // Annotation parameters are keyed by description, or by code when the description is empty.
      // Keys already present keep their earlier value.
      if (part.AnnotationParameterCollection != null && part.AnnotationParameterCollection.Count > 0)
      {

        foreach (AnnotationParameter ann in part.AnnotationParameterCollection)
        {
          if (ann.GetValue() != null)
          {
            Add2Dictionary(parameterDictionary, string.IsNullOrEmpty(ann.Description) ? ann.Code : ann.Description, ann.GetValue().ToString());
          }
        }
      }

      #endregion


      // Name (Description) is not used for Pipes and Ducts (Revit 2020/2021)
      if (part.Domain.Code.Equals(Domain.Hulpstuk.Code))
      {
        // Fittings take the passed type name, or the DRS type name built without parameters. The
        // manufacturer is removed in either form: "bocht 90° pe_abc" with manufacturer "Abc"
        // becomes "bocht 90° pe".
        descriptionDimension = string.IsNullOrEmpty(typeName) ? GetTypeName(part, null, true) : typeName;
        if (!string.IsNullOrEmpty(manufacturerName))
        {
          descriptionDimension = descriptionDimension.Replace(manufacturerName + " ", "").Replace("_" + manufacturerName.ToLower(), "");
        }
      }
      else
      {
        if (part.EtimProduct != null)
        {
          descriptionDimension = part.EtimProduct.Description;
        }
        else if (!(part is Radiator))
        {
          // Non-fittings without ETIM data use the description with the size text removed:
          // "Kogelkraan DN25" with size "DN25" becomes "Kogelkraan", and the size alone is used
          // when the description is empty.
          descriptionDimension = string.IsNullOrEmpty(part.Description) ? part.SizeDescription : (string.IsNullOrEmpty(part.SizeDescription) ? part.Description : part.Description.Replace(part.SizeDescription, ""));
        }
        // As with the size, a blank is stored so the entry exists, and trimming turns it into an
        // empty string.
        if (string.IsNullOrEmpty(descriptionDimension))
        {
          // Avoid no behaviour for blank
          descriptionDimension = " ";
        }
      }
      Add2Dictionary(parameterDictionary, "Description", descriptionDimension.Replace("  ", " ").Trim());



      // Serie af Familie van pijpen
      if (familyName.Contains("_"))
      {
        // GetLookupName passes an empty family name, so this entry is only added during full
        // conversions.
        string[] splitName = familyName.Split('_');
        if (splitName.Length > 1 && splitName[1].Length >= 2)
        {
          // Takes the first two characters after the first underscore of the family name. For a
          // family name "pipe_PE100" this gives "PE". A segment after the underscore with fewer
          // than two characters is skipped.
          string productSeries = splitName[1].Substring(0, 2);
          Add2Dictionary(parameterDictionary, "-1002500", productSeries);
        }
      }

      return parameterDictionary;
    }

    /// <summary>
    /// Find the modeler friendly user description for a manufacturer
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    private string GetManufacturerDescription(Part part)
    {
      // The part's manufacturer description comes first. Without it, the ETIM manufacturer name is
      // used, then the ETIM Manufacture field. An empty string is returned when neither source has
      // data.
      string manufacturerName = string.Empty;
      if (part.Manufacturer == null || string.IsNullOrEmpty(part.Manufacturer.Description))
      {
        if (part.EtimProduct != null)
        {
          manufacturerName = string.IsNullOrEmpty(part.EtimProduct.ManufacturerName) ? part.EtimProduct.Manufacture : part.EtimProduct.ManufacturerName;
        }
      }
      else
      {
        manufacturerName = part.Manufacturer.Description;
      }

      return manufacturerName;
    }

    #endregion

    #region ConnectorLevel

    /// <summary>
    /// Default value for the component
    /// </summary>
    /// <param name="connectionMethodFamily"></param>
    /// <returns></returns>
    private Dictionary<string, string> CreateComponentParameterDict(int portNr, ConnectionMethodFamily connectionMethodFamily)
    {
      // Port 0 is evaluated as port 1. m_familyEvaluator is the one left by the last
      // CreateParameterDict call, or a new one if none exists.
      Dictionary<string, string> parameterDictionary = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

      if (connectionMethodFamily == null)
      {
        return parameterDictionary;
      }
      if (portNr.Equals(0))
      {
        portNr = 1;
      }

      if (m_familyEvaluator == null)
      {
        m_familyEvaluator = new FamilyEvaluator();
      }

      // Evaluation runs on the family's own link collection before the values are read, so the
      // links hold the evaluated values afterwards.
      m_familyEvaluator.EvaluateConnectionMethod(portNr, connectionMethodFamily.ParameterLinkCollection);
      foreach (ParameterLink paraLink in connectionMethodFamily.ParameterLinkCollection)
      {
        string key = paraLink.ParameterNaam;
        if (string.IsNullOrEmpty(key))
        {
          continue;
        }
        RvtParameterType parameterType = paraLink.ParameterType;
        switch (parameterType)
        {
          case Obsatia.Technics.Catalog.RvtParameterType.STRING:
            Add2Dictionary(parameterDictionary, key, paraLink.StringValue);
            break;
          case Obsatia.Technics.Catalog.RvtParameterType.FORMULA:
            if (paraLink.StringValue.Contains("%"))
            {
              Add2Dictionary(parameterDictionary, key, paraLink.StringValue);
            }
            else
            {
              Add2Dictionary(parameterDictionary, key, GetStringValue(paraLink.NumValue));
            }
            break;
          case Obsatia.Technics.Catalog.RvtParameterType.DOUBLE:
            Add2Dictionary(parameterDictionary, key, GetStringValue(paraLink.NumValue));
            break;
          case Obsatia.Technics.Catalog.RvtParameterType.INTEGER:
          // Here INTEGER and BOOL also get a decimal comma, and types not listed are skipped.
          // CreateParameterDict instead writes them with plain ToString.
          case Obsatia.Technics.Catalog.RvtParameterType.BOOL:
            Add2Dictionary(parameterDictionary, key, GetStringValue(paraLink.NumValue));
            break;
          default:
            break;
        }

      }

      return parameterDictionary;
    }

    /// <summary>
    /// Create a ParameterDictionary from a nested family part
    /// </summary>
    /// <param name="nestedFamilyPart"></param>
    /// <returns></returns>
    private Dictionary<string, string> CreateNestedFamilyParameterDict(NestedFamilyPart nestedFamilyPart)
    {
      // Links are read as stored; there is no evaluation step for nested family parts.
      Dictionary<string, string> parameterDictionary = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
      if (nestedFamilyPart == null)
      {
        return parameterDictionary;
      }
      if (m_familyEvaluator == null)
      {
        m_familyEvaluator = new FamilyEvaluator();
      }

      // FORMULA values without '%' use plain ToString here, not the decimal comma used in
      // CreateComponentParameterDict.
      foreach (ParameterLink paraLink in nestedFamilyPart.ParameterLinkCollection)
      {
        string key = paraLink.ParameterNaam;
        if (string.IsNullOrEmpty(key))
        {
          continue;
        }
        switch (paraLink.ParameterType)
        {
          case Obsatia.Technics.Catalog.RvtParameterType.DOUBLE:
            Add2Dictionary(parameterDictionary, key, GetStringValue(paraLink.NumValue));
            break;
          case Obsatia.Technics.Catalog.RvtParameterType.INTEGER:
          case Obsatia.Technics.Catalog.RvtParameterType.BOOL:
            Add2Dictionary(parameterDictionary, key, paraLink.NumValue.ToString());
            break;
          case Obsatia.Technics.Catalog.RvtParameterType.STRING:
            Add2Dictionary(parameterDictionary, key, paraLink.StringValue);

            break;
          case Obsatia.Technics.Catalog.RvtParameterType.FORMULA:
            if (paraLink.StringValue.Contains("%"))
            {
              Add2Dictionary(parameterDictionary, key, paraLink.StringValue);
            }
            else
            {
              Add2Dictionary(parameterDictionary, key, paraLink.NumValue.ToString());
            }
            break;
          default:
            break;
        }

      }

      return parameterDictionary;
    }

    #endregion

    #region Utility methods

    /// <summary>
    /// First write wins: an existing key is never overwritten, and a null dictionary is ignored.
    /// Every dictionary in this class relies on this for its precedence between sources.
    /// </summary>
    private void Add2Dictionary(Dictionary<string, string> paramDict, string key, string value)
    {
      if (paramDict == null)
      {
        return;
      }

      // The case-insensitive comparers mean "URL" and "url" count as the same key here.
      if (paramDict.ContainsKey(key))
      {
        return;
      }

      paramDict.Add(key, value);
    }
    #endregion

    #endregion


    #endregion





    #region Common string manipulator methods

    /// <summary>
    /// Validate if a string contains illegal characters \ / < > * ? : ; " ' | , =
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static bool IllegalCharsPresent(string text)
    {
      // The default set is the same one ReplaceIllegalChars uses, so a name that passed
      // ReplaceIllegalChars(text) reports false here.
      string illegalChars = "\\<>/?':;*|,=\"";

      return IllegalCharsPresent(text, illegalChars);
    }

    /// <summary>
    /// Validate if a string contains characters that are regarded as illegal for the type name of Revit elements
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static bool IllegalCharsPresent(string text, string illegalChars)
    {
      bool illegalCharsFound = false;
      // Returns true when at least one character of the set occurs anywhere in the text.
      if (text.IndexOfAny(illegalChars.ToCharArray()) >= 0)
      {
        illegalCharsFound = true;
      }
      return illegalCharsFound;
    }

    /// <summary>
    /// Replace all illegal characters for the port dsv
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string ReplaceIllegalChars(string text)
    {
      // Default set for names, including the double quote. Each character found becomes "_".
      string illegalChars = "\\<>/?':;*|,=\"";
      return ReplaceIllegalChars(text, illegalChars);
    }

    /// <summary>
    /// Replace all illegal characters with _
    /// </summary>
    /// <param name="text"></param>
    /// <param name="illegalChars"></param>
    /// <returns></returns>
    public static string ReplaceIllegalChars(string text, string illegalChars)
    {
      return ReplaceIllegalChars(text, illegalChars, "_");
    }
    /// <summary>
    /// An empty character set returns the text unchanged. Otherwise each listed character is
    /// replaced in turn, so "a/b:c" with "-" gives "a-b-c".
    /// </summary>
    public static string ReplaceIllegalChars(string text, string illegalChars, string replaceWith)
    {
      if (string.IsNullOrEmpty(illegalChars))
      {
        return text;
      }
      string returnValue = text;

      // Characters are replaced one at a time, in the order they appear in the set.
      for (int i = 0; i < illegalChars.Length; i++)
      {
        returnValue = returnValue.Replace(illegalChars.Substring(i, 1), replaceWith);
      }

      return returnValue;
    }

    #endregion

    #region NumberFormats
    /// <summary>
    /// Number provider to avoid culture sensitive handling of decimal (470,0 -> 470)
    /// </summary>
    private static NumberFormatInfo _numberProvider = new NumberFormatInfo
    {
      NumberDecimalSeparator = ".",
    };
    #endregion
  }


}
