/*
 * Bundles the settings of one pipe run as plain properties: system, dimension, elevation, Hoh, two
 * materials, material sizes, annotation parameters and slope. CloneValues first takes a memberwise
 * copy and then swaps five reference members for their own CloneValues copies, so edits to those
 * parts of the copy leave the source untouched.
 */
using System;

using Obsatia.Technics.Catalog.Preferences;

using Obsatia.Technics.Serialization;
using System.Xml.Serialization;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [DoNotPruneType]
    [DoNotObfuscateType]
    [Serializable]
    public class PipeCombination
    {
        PipeSystem m_pipeSystem;
        ShapeDimension m_dimension;
        double m_elevation;
        /// <summary>
        /// Hoh starts at 100 for a new instance, while elevation and slope start at 0.
        /// </summary>
        double m_hoh = 100;
        Material m_material;
        Material m_flexibleMaterial;
        MaterialSizes m_materialSizes;
        AnnotationParameterCollection m_annotationParameters;
        Double m_slope;

        public PipeSystem PipeSystem
        {
            get { return m_pipeSystem; }
            set { m_pipeSystem = value; }
        }
        public ShapeDimension Dimension
        {
            get { return m_dimension; }
            set { m_dimension = value; }
        }
        public double Elevation
        {
            get { return m_elevation; }
            set { m_elevation = value; }
        }
        public double Hoh
        {
            get { return m_hoh; }
            set { m_hoh = value; }
        }
        public Material Material
        {
            get { return m_material; }
            set { m_material = value; }
        }

        public Material FlexibleMaterial
        {
            get { return m_flexibleMaterial; }
            set { m_flexibleMaterial = value; }
        }

        public MaterialSizes MaterialSizes
        {
            get { return m_materialSizes; }
            set { m_materialSizes = value; }
        }

        public AnnotationParameterCollection AnnotationParameters
        {
            get { return m_annotationParameters; }
            set { m_annotationParameters = value; }
        }

        public double Slope
        {
            get { return m_slope; }
            set { m_slope = value; }
        }

        public PipeCombination CloneValues()
        {
            // MemberwiseClone copies Elevation, Hoh and Slope by value but every reference field
            // by reference; the lines below replace five of those references with copies.
            PipeCombination newPipeCombination = (PipeCombination)this.MemberwiseClone();
            // Each call dereferences its member, so CloneValues throws NullReferenceException if
            // PipeSystem, Dimension, Material, FlexibleMaterial or MaterialSizes is null.
            newPipeCombination.PipeSystem = PipeSystem.CloneValues();
            newPipeCombination.Dimension = Dimension.CloneValues();
            newPipeCombination.Material = this.Material.CloneValues();
            newPipeCombination.FlexibleMaterial = this.FlexibleMaterial.CloneValues();
            newPipeCombination.MaterialSizes = this.MaterialSizes.CloneValues();
            
            // AnnotationParameters is not recloned, so the copy and the source share one
            // annotation collection.
            return newPipeCombination;
        }
    }
}
