/*
 * Flat, serializable record of one model element. String properties cover identity, family,
 * category, type data, phases, mark, comments, design option and level, alongside a list of
 * ElementParameter. Parameters are appended through AddParameter or AddParameters and read through
 * GetParameters, which returns the stored list itself. Serialization writes one key per property,
 * named after that property, and the reading constructor reads every key back, so the two lists of
 * keys must match.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable()]
    public class BaselineElement : ISerializable
    {
        public string ElementId { get; set; }

        public string FamilyName { get; set; }

        public string CategoryName { get; set; }

        public string SubCategories { get; set; }

        public string TypeName { get; set; }

        public string AssemblyCode { get; set; }

        public string TypeComments { get; set; }

        public string TypeMark { get; set; }

        public string Cost { get; set; }

        public string Description { get; set; }

        public string Keynote { get; set; }

        public string Manufacturer { get; set; }

        public string Model { get; set; }

        public string URL { get; set; }

        public string PhaseCreated { get; set; }

        public string PhaseDemolished { get; set; }

        public string Mark { get; set; }

        public string Comments { get; set; }

        public string DesignOption { get; set; }

        public string LevelId { get; set; }


        #region Parameters

        /// <summary>
        /// This list is private, but GetParameters hands out the same list, so changes made through
        /// it are serialized.
        /// </summary>
        private List<ElementParameter> Parameters;


        #endregion

        /// <summary>
        /// All properties start null and the parameter list starts empty. The deserialization
        /// constructor does not run this code.
        /// </summary>
        public BaselineElement()
        {
            ElementId = null;
            FamilyName = null;
            CategoryName = null;
            SubCategories = null;
            TypeName = null;
            AssemblyCode = null;
            TypeComments = null;
            TypeMark = null;
            Cost = null;
            Description = null;
            Keynote = null;
            Manufacturer = null;
            Model = null;
            URL = null;
            PhaseCreated = null;
            PhaseDemolished = null;
            Mark = null;
            Comments = null;
            DesignOption = null;
            LevelId = null;

            Parameters = new List<ElementParameter>();

        }

        /// <summary>
        /// Adds the item as given, with no null or duplicate checks.
        /// </summary>
        public void AddParameter(ElementParameter baselineParameter)
        {
            Parameters.Add(baselineParameter);
        }
        /// <summary>
        /// Appends the items in the given order. A null list makes List.AddRange throw
        /// ArgumentNullException.
        /// </summary>
        public void AddParameters(List<ElementParameter> baselineParameters)
        {
            Parameters.AddRange(baselineParameters);
        }
        public List<ElementParameter> GetParameters
        {
            get { return Parameters; }
        }

        /// <summary>
        /// Reads every key unconditionally, so a stream missing any one of them makes GetValue
        /// throw SerializationException; there is no member-count fallback like the one in Baseline
        /// and BaselineFamily. With a null info, every field stays null, including Parameters.
        /// </summary>
        protected BaselineElement(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }

            ElementId = (string)info.GetValue("ElementId", typeof(string));
            FamilyName = (string)info.GetValue("FamilyName", typeof(string));
            CategoryName = (string)info.GetValue("CategoryName", typeof(string));
            SubCategories = (string)info.GetValue("SubCategories", typeof(string));
            TypeName = (string)info.GetValue("TypeName", typeof(string));
            AssemblyCode = (string)info.GetValue("AssemblyCode", typeof(string));
            TypeComments = (string)info.GetValue("TypeComments", typeof(string));
            TypeMark = (string)info.GetValue("TypeMark", typeof(string));
            Cost = (string)info.GetValue("Cost", typeof(string));
            Description = (string)info.GetValue("Description", typeof(string));
            Keynote = (string)info.GetValue("Keynote", typeof(string));
            Manufacturer = (string)info.GetValue("Manufacturer", typeof(string));
            Model = (string)info.GetValue("Model", typeof(string));
            URL = (string)info.GetValue("URL", typeof(string));
            PhaseCreated = (string)info.GetValue("PhaseCreated", typeof(string));
            PhaseDemolished = (string)info.GetValue("PhaseDemolished", typeof(string));
            Mark = (string)info.GetValue("Mark", typeof(string));
            Comments = (string)info.GetValue("Comments", typeof(string));
            DesignOption = (string)info.GetValue("DesignOption", typeof(string));
            LevelId = (string)info.GetValue("LevelId", typeof(string));
            Parameters = (List<ElementParameter>)info.GetValue("Parameters", typeof(List<ElementParameter>));
        }
        /// <summary>
        /// Each key is the property's name, including "URL" in capitals. Renaming a key here
        /// without changing the reading constructor breaks reading streams that use the old key.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("ElementId", ElementId);
            info.AddValue("FamilyName", FamilyName);
            info.AddValue("CategoryName", CategoryName);
            info.AddValue("SubCategories", SubCategories);
            info.AddValue("TypeName", TypeName);
            info.AddValue("AssemblyCode", AssemblyCode);
            info.AddValue("TypeComments", TypeComments);
            info.AddValue("TypeMark", TypeMark);
            info.AddValue("Cost", Cost);
            info.AddValue("Description", Description);
            info.AddValue("Keynote", Keynote);
            info.AddValue("Manufacturer", Manufacturer);
            info.AddValue("Model", Model);
            info.AddValue("URL", URL);
            info.AddValue("PhaseCreated", PhaseCreated);
            info.AddValue("PhaseDemolished", PhaseDemolished);
            info.AddValue("Mark", Mark);
            info.AddValue("Comments", Comments);
            info.AddValue("DesignOption", DesignOption);
            info.AddValue("LevelId", LevelId);
            info.AddValue("Parameters", Parameters);
        }


    }
}
