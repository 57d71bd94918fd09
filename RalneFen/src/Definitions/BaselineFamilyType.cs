/*
 * Serializable family type: a numeric id, text type data, a double cost, and collections of
 * BaselineFamilyInstance and BaselineParameter. Instances and parameters are appended through the
 * add methods and exposed as the stored collections. Serialization writes and reads thirteen fixed
 * keys, and EqualTo compares the scalar fields.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable()]
    public class BaselineFamilyType : ISerializable
    {
        public int TypeId { get; set; }

        public string TypeName { get; set; }

        public string AssemblyCode { get; set; }

        public string TypeComments { get; set; }

        public string TypeMark { get; set; }

        public double Cost { get; set; }

        public string Description { get; set; }

        public string Keynote { get; set; }

        public string Manufacturer { get; set; }

        public string Model { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// Both collections leave the class through their Get properties as the same objects, so
        /// changes made outside are serialized.
        /// </summary>
        private Collection<BaselineFamilyInstance> FamilyInstances;
        private Collection<BaselineParameter> Parameters;

        /// <summary>
        /// Identifiers start at 0 or null, and both collections start empty. The reading
        /// constructor does not run this code.
        /// </summary>
        public BaselineFamilyType()
        {
            TypeId = 0;
            TypeName = null;
            AssemblyCode = null;
            TypeComments = null;
            TypeMark = null;
            Cost = 0;
            Description = null;
            Keynote = null;
            Manufacturer = null;
            Model = null;
            Url = null;
            FamilyInstances = new Collection<BaselineFamilyInstance>();
            Parameters = new Collection<BaselineParameter>();
        }

        /// <summary>
        /// Adds the instance with no null or duplicate checks.
        /// </summary>
        public void AddFamilyInstance(BaselineFamilyInstance baselineFamilyInstance)
        {
            FamilyInstances.Add(baselineFamilyInstance);
        }
        /// <summary>
        /// Unlike BaselineFamilyInstance.AddParameter, this keeps parameters whose value is null or
        /// empty.
        /// </summary>
        public void AddParameter(BaselineParameter baselineParameter)
        {
            Parameters.Add(baselineParameter);
        }
        /// <summary>
        /// A null collection is ignored. Otherwise every item is appended in order, including
        /// empty-valued or null ones.
        /// </summary>
        public void AddParameters(Collection<BaselineParameter> baselineParameters)
        {
            if (baselineParameters == null) return;
            foreach (BaselineParameter baselineParameter in baselineParameters)
            {
                Parameters.Add(baselineParameter);
            }
        }
        public Collection<BaselineFamilyInstance> GetFamilyInstances
        {
            get { return FamilyInstances; }

        }

        public Collection<BaselineParameter> GetParameters
        {
            get { return Parameters; }
        }

        /// <summary>
        /// Reads every key unconditionally, so a stream missing any key makes GetValue throw
        /// SerializationException.
        /// </summary>
        protected BaselineFamilyType(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }

            TypeId = (int)info.GetValue("TypeId", typeof(int));
            TypeName = (string)info.GetValue("TypeName", typeof(string));
            AssemblyCode = (string)info.GetValue("AssemblyCode", typeof(string));
            TypeComments = (string)info.GetValue("TypeComments", typeof(string));
            TypeMark = (string)info.GetValue("TypeMark", typeof(string));
            Cost = (double)info.GetValue("Cost", typeof(double));
            Description = (string)info.GetValue("Description", typeof(string));
            Keynote = (string)info.GetValue("Keynote", typeof(string));
            Manufacturer = (string)info.GetValue("Manufacturer", typeof(string));
            Model = (string)info.GetValue("Model", typeof(string));
            Url = (string)info.GetValue("Url", typeof(string));
            FamilyInstances = (Collection<BaselineFamilyInstance>)info.GetValue("FamilyInstances", typeof(Collection<BaselineFamilyInstance>));
            Parameters = (Collection<BaselineParameter>)info.GetValue("Parameters", typeof(Collection<BaselineParameter>));
        }
        /// <summary>
        /// Cost is written as a double, which matches the double read in the reading constructor.
        /// Changing the type of Cost means changing both sides.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }

            info.AddValue("TypeId", TypeId);
            info.AddValue("TypeName", TypeName);
            info.AddValue("AssemblyCode", AssemblyCode);
            info.AddValue("TypeComments", TypeComments);
            info.AddValue("TypeMark", TypeMark);
            info.AddValue("Cost", Cost);
            info.AddValue("Description", Description);
            info.AddValue("Keynote", Keynote);
            info.AddValue("Manufacturer", Manufacturer);
            info.AddValue("Model", Model);
            info.AddValue("Url", Url);
            info.AddValue("FamilyInstances", FamilyInstances);
            info.AddValue("Parameters", Parameters);
        }
        /// <summary>
        /// Compares TypeId and each text and cost field, but not the instance or parameter
        /// collections; a null argument gives false. Cost uses exact double equality, so 0.1 + 0.2
        /// and 0.3 count as different, and a NaN cost never equals another NaN.
        /// </summary>
        public bool EqualTo(BaselineFamilyType compareType)
        {
            if (compareType == null)
            {
                return false;
            }

            if (TypeId != compareType.TypeId)
            {
                return false;
            }

            if (TypeName != compareType.TypeName)
            {
                return false;
            }

            if (AssemblyCode != compareType.AssemblyCode)
            {
                return false;
            }

            if (TypeComments != compareType.TypeComments)
            {
                return false;
            }

            if (TypeMark != compareType.TypeMark)
            {
                return false;
            }

            if (Cost != compareType.Cost)
            {
                return false;
            }

            if (Description != compareType.Description)
            {
                return false;
            }
            if (Keynote != compareType.Keynote)
            {
                return false;
            }

            if (Manufacturer != compareType.Manufacturer)
            {
                return false;
            }

            if (Model != compareType.Model)
            {
                return false;
            }

            if (Url != compareType.Url)
            {
                return false;
            }

            return true;
        }

    }
}
