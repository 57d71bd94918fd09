/*
 * Serializable record of one placed instance. It holds ids for the instance, its level and its
 * host; phase, mark, comment and design-option strings; and collections of BaselineParameter and
 * ComponentMaterial. Both parameter add methods drop parameters whose value is null or empty,
 * while materials are stored as given. Serialization writes ten keys and reads all of them back
 * with no fallback for missing ones, and EqualTo compares the scalar fields except HostInstanceId.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    [Serializable()]
    public class BaselineFamilyInstance : ISerializable
    {
        public int InstanceId { get; set; }

        public string PhaseCreated { get; set; }

        public string PhaseDemolished { get; set; }

        public string Mark { get; set; }

        public string Comments { get; set; }

        public string DesignOption { get; set; }

        public int LevelId { get; set; }

        public int HostInstanceId { get; set; }

        /// <summary>
        /// The empty-value filter applies only in the add methods. Items loaded by the reading
        /// constructor, or added through GetParameters, are kept as they are.
        /// </summary>
        private Collection<BaselineParameter> Parameters;
        private Collection<ComponentMaterial> Materials;

        public BaselineFamilyInstance()
        {
            InstanceId = 0;
            PhaseCreated = null;
            PhaseDemolished = null;
            Mark = null;
            Comments = null;
            DesignOption = null;
            LevelId = -999;
            Parameters = new Collection<BaselineParameter>();
            Materials = new Collection<ComponentMaterial>();
            HostInstanceId = 0;
        }

        /// <summary>
        /// baselineParameter must not be null, because its ParameterValue is read first. A
        /// parameter whose value is "" or null is silently skipped.
        /// </summary>
        public void AddParameter(BaselineParameter baselineParameter)
        {
            if (!string.IsNullOrEmpty(baselineParameter.ParameterValue))
                Parameters.Add(baselineParameter);
        }
        /// <summary>
        /// A null collection is ignored. Given parameters with values "5", "" and null, only "5" is
        /// added. ToList gathers the filtered items before any are added.
        /// </summary>
        public void AddParameters(Collection<BaselineParameter> baselineParameters)
        {
            if (baselineParameters == null) return;

            foreach (var p in baselineParameters.Where(bp => !string.IsNullOrEmpty(bp.ParameterValue)).ToList()) Parameters.Add(p);

        }
        public Collection<BaselineParameter> GetParameters
        {
            get { return Parameters; }
        }

        public void AddMaterial(ComponentMaterial componentMaterial)
        {
            Materials.Add(componentMaterial);
        }

        public Collection<ComponentMaterial> GetMaterials
        {
            get { return Materials; }

        }

        /// <summary>
        /// Reads all ten keys with no member-count check, so a stream missing HostInstanceId or any
        /// other key makes GetValue throw SerializationException.
        /// </summary>
        protected BaselineFamilyInstance(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }

            InstanceId = (int)info.GetValue("InstanceId", typeof(int));
            PhaseCreated = (string)info.GetValue("PhaseCreated", typeof(string));
            PhaseDemolished = (string)info.GetValue("PhaseDemolished", typeof(string));
            Mark = (string)info.GetValue("Mark", typeof(string));
            Comments = (string)info.GetValue("Comments", typeof(string));
            DesignOption = (string)info.GetValue("DesignOption", typeof(string));
            LevelId = (int)info.GetValue("LevelId", typeof(int));
            Parameters = (Collection<BaselineParameter>)info.GetValue("Parameters", typeof(Collection<BaselineParameter>));
            Materials = (Collection<ComponentMaterial>)info.GetValue("Materials", typeof(Collection<ComponentMaterial>));
            HostInstanceId = (int)info.GetValue("HostInstanceId", typeof(int));
        }
        /// <summary>
        /// The key names written here must match exactly those read in the reading constructor.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("InstanceId", InstanceId);
            info.AddValue("PhaseCreated", PhaseCreated);
            info.AddValue("PhaseDemolished", PhaseDemolished);
            info.AddValue("Mark", Mark);
            info.AddValue("Comments", Comments);
            info.AddValue("DesignOption", DesignOption);
            info.AddValue("LevelId", LevelId);
            info.AddValue("Parameters", Parameters);
            info.AddValue("Materials", Materials);
            info.AddValue("HostInstanceId", HostInstanceId);
        }
        /// <summary>
        /// Compares InstanceId, the phase, mark, comment and design-option strings, and LevelId,
        /// using ordinal comparison for the strings. HostInstanceId, parameters and materials are
        /// ignored, and a null argument gives false.
        /// </summary>
        public bool EqualTo(BaselineFamilyInstance compareInstance)
        {
            if (compareInstance == null)
            {
                return false;
            }

            if (InstanceId != compareInstance.InstanceId)
            {
                return false;
            }

            if (PhaseCreated != compareInstance.PhaseCreated)
            {
                return false;
            }

            if (PhaseDemolished != compareInstance.PhaseDemolished)
            {
                return false;
            }
            if (Mark != compareInstance.Mark)
            {
                return false;
            }
            if (Comments != compareInstance.Comments)
            {
                return false;
            }

            if (DesignOption != compareInstance.DesignOption)
            {
                return false;
            }

            if (LevelId != compareInstance.LevelId)
            {
                return false;
            }

            return true;
        }

    }
}
