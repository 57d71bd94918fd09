/*
 * Serializable building data: a BFace holds BBoundary objects and BParameter name/value entries,
 * and each BBoundary holds its own BLayer entries and parameters. Each class implements
 * ISerializable by hand, writing named values in GetObjectData and reading the same names back in
 * a protected constructor, so the keys in those two methods must stay identical. When a face is
 * serialized, its lists are handed to the formatter as values, and the nested boundaries, layers
 * and parameters are then written through their own GetObjectData. The lists are private fields,
 * reached only through Add methods and Get properties that return the live list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace RalneFen.Definitions
{    
    /// <summary>
    /// A boundary of a face, with type, instance and category labels, face and glass areas,
    /// orientation and angle as text, plus its layers and parameters.
    /// </summary>
    [Serializable()]
    public class BBoundary : ISerializable
    {
        public int BoundaryId { get; set; }
        public string TypeName { get; set; }
        public string InstanceName { get; set; }
        public int CategoryId { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// Private, so entries are added through AddLayer or AddLayers; GetLayers still hands out
        /// this same list, so changes made through it show up here.
        /// </summary>
        private List<BLayer> Layers;
        public string Orientation { get; set; }
        public string Angle { get; set; }
        public double FaceArea { get; set; }
        public double GlassArea { get; set; }
        private List<BParameter> Parameters;


        /// <summary>
        /// Sets each property to its default explicitly and creates both lists empty, so Add and
        /// Get calls work on a fresh instance.
        /// </summary>
        public BBoundary()
        {
            BoundaryId = 0;
            TypeName = null;
            InstanceName = null;
            CategoryId = 0;
            CategoryName = null;
            FaceArea = 0.00;
            GlassArea = 0.00;
            Orientation = null;
            Angle = null;
            Parameters = new List<BParameter>();
            Layers = new List<BLayer>();
            
        }
        /// <summary>
        /// Appends without checks, so null and duplicate layers are stored exactly as given.
        /// </summary>
        public void AddLayer(BLayer layer)
        {
            Layers.Add(layer);
        }
        public void AddLayers(List<BLayer> layers)
        {
            // A null list is ignored rather than throwing; a list holding null entries still adds
            // each null.
            if (layers == null)
            {
                return;
            }
            foreach (BLayer layer in layers)
            {
                Layers.Add(layer);
            }
        }
        /// <summary>
        /// Returns the internal list itself, not a copy, so callers can add, remove or clear
        /// entries directly.
        /// </summary>
        public List<BLayer> GetLayers => Layers;

        public void AddParameter(BParameter bParameter)
        {
            Parameters.Add(bParameter);
        }
        public void AddParameters(List<BParameter> bParameters)
        {
            if (bParameters == null)
            {
                return;
            }
            foreach (BParameter bParameter in bParameters)
            {
                Parameters.Add(bParameter );
            }
        }
        public List<BParameter> GetParameters => Parameters;


        
        /// <summary>
        /// Deserialization constructor called by the formatter with the values GetObjectData wrote;
        /// GetValue looks each one up by name, so the read order need not match the write order,
        /// but a missing name throws SerializationException.
        /// </summary>
        protected BBoundary(SerializationInfo info, StreamingContext context)
        {
            // With a null info this returns before any assignment, leaving every property at its
            // default and both Layers and Parameters null.
            if (info == null)
            {
                return;
            }
            BoundaryId = (int)info.GetValue("BoundaryId", typeof(int));
            TypeName = (string)info.GetValue("TypeName", typeof(string));
            InstanceName = (string)info.GetValue("InstanceName", typeof(string));
            CategoryId = (int)info.GetValue("CategoryId", typeof(int));
            CategoryName = (string)info.GetValue("CategoryName", typeof(string));
            Orientation = (string)info.GetValue("Orientation", typeof(string));
            Angle = (string)info.GetValue("Angle", typeof(string));
            FaceArea = (double)info.GetValue("FaceArea", typeof(double));
            GlassArea = (double)info.GetValue("GlassArea", typeof(double));
            // The lists come back as whole objects rebuilt by the formatter, each element through
            // its own deserialization constructor.
            Parameters = (List<BParameter>)info.GetValue("Parameters", typeof(List<BParameter>));
            Layers = (List<BLayer>)info.GetValue("Layers", typeof(List<BLayer>));
        }

        /// <summary>
        /// The LinkDemand requires the immediate caller to hold the SerializationFormatter
        /// permission before it can link to this method.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
                                    Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            // Each key written here must match one read in the protected constructor; a new
            // property has to be added in both places.
            info.AddValue("BoundaryId", BoundaryId);
            info.AddValue("TypeName", TypeName);
            info.AddValue("InstanceName", InstanceName);
            info.AddValue("CategoryId", CategoryId);
            info.AddValue("CategoryName", CategoryName);
            info.AddValue("Orientation", Orientation);
            info.AddValue("Angle", Angle);
            info.AddValue("FaceArea", FaceArea);
            info.AddValue("GlassArea", GlassArea);
            info.AddValue("Parameters", Parameters);
            info.AddValue("Layers", Layers);
        }
    }

    /// <summary>
    /// A face with an area and lists of boundaries and parameters; FaceArea is its own value and is
    /// never computed from the boundaries' areas.
    /// </summary>
    [Serializable()]
    public class BFace : ISerializable {
        public double FaceArea { get; set; }
        private List<BBoundary> Boundaries;
        private List<BParameter> Parameters;

        public BFace ()
        {
            FaceArea = 0.00;
            Parameters = new List<BParameter>();
            Boundaries = new List<BBoundary>();
        }
        public void AddBoundary(BBoundary boundary)
        {
            Boundaries.Add(boundary);
        }
        public void AddBoundaries(List<BBoundary> boundaries)
        {
            if (boundaries == null)
            {
                return;
            }
            foreach (BBoundary boundary in boundaries)
            {
                Boundaries.Add(boundary );
            }
        }
        public List<BBoundary> GetBoundaries => Boundaries;


        public void AddParameter(BParameter bParameter)
        {
            Parameters.Add(bParameter);
        }
        public void AddParameters(List<BParameter> bParameters)
        {
            if (bParameters == null)
            {
                return;
            }
            foreach (BParameter bParameter in bParameters)
            {
                Parameters.Add(bParameter);
            }
        }
        public List<BParameter> GetParameters => Parameters;

        /// <summary>
        /// Reads back the three names that GetObjectData writes; a missing name throws, and a null
        /// info leaves both lists null.
        /// </summary>
        protected BFace(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            FaceArea = (double)info.GetValue("FaceArea", typeof(double));
            Parameters = (List<BParameter>)info.GetValue("Parameters", typeof(List<BParameter>));
            Boundaries = (List<BBoundary>)info.GetValue("Boundaries", typeof(List<BBoundary>));
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
                                    Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("FaceArea", FaceArea);
            info.AddValue("Parameters", Parameters);
            info.AddValue("Boundaries", Boundaries);
        }


    }

    /// <summary>
    /// One layer of a boundary, with a material id and name, a double Width and a free-text
    /// Function.
    /// </summary>
    [Serializable()]
    public class BLayer : ISerializable
    {
        public int LayerId { get; set; }
        public int MaterialId { get; set; }
        public string MaterialName { get; set; }
        public double Width { get; set; }
        public string Function { get; set; }

        public BLayer()
        {
            LayerId = 0;
            MaterialId = 0;
            MaterialName = null;
            Width = 0.00;
            Function = null;
        }
        protected BLayer(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            LayerId = (int)info.GetValue("LayerId", typeof(int));
            MaterialId = (int)info.GetValue("MaterialId", typeof(int));
            MaterialName = (string)info.GetValue("MaterialName", typeof(string));
            Width = (double)info.GetValue("Width", typeof(double));
            Function = (string)info.GetValue("Function", typeof(string));
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
                                    Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            info.AddValue("LayerId", LayerId);
            info.AddValue("MaterialId", MaterialId);
            info.AddValue("MaterialName", MaterialName);
            info.AddValue("Width", Width);
            info.AddValue("Function", Function);
        }
        
    }

    /// <summary>
    /// Name, value and type label, all held as strings; nothing here converts ParameterValue
    /// according to ParameterType.
    /// </summary>
    [Serializable()]
    public class BParameter : ISerializable
    {
        public string ParameterName { get; set; }
        public string ParameterValue { get; set; }
        public string ParameterType { get; set; }

        public BParameter()
        {
            ParameterName = null;
            ParameterValue = null;
            ParameterType = null;
        }
        protected BParameter(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            ParameterName = (string)info.GetValue("ParameterName", typeof(string));
            ParameterValue = (string)info.GetValue("ParameterValue", typeof(string));
            ParameterType = (string)info.GetValue("ParameterType", typeof(string));
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand,
                                    Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                return;
            }
            // AddValue accepts null, so unset strings are written as null and read back as null.
            info.AddValue("ParameterName", ParameterName);
            info.AddValue("ParameterValue", ParameterValue);
            info.AddValue("ParameterType", ParameterType);
        }
        
    }
}
