/*
 * Describes one pipe system with codes, names, category and shape data, and can copy itself.
 */
namespace RalneFen.Definitions
{
   public class PipeSystemDefinition
    {
       public PipeSystemOrigin PipeSystemOrigin { get; set; }
       public string Code { get; set; }
       public string Name { get; set; }
       public int MepCurveInt { get; set; }
       public string Category { get; set; }
       public string Manufacturer { get; set; }
       public string Shape { get; set; }
       public string ShapeDescription { get; set; }
       public string NlSfb { get; set; }

       public string Description { get; set; }

       public PipeSystemDefinition()
       {
           // Every new definition starts with origin C026, and all other properties keep their
           // defaults.
           this.PipeSystemOrigin = PipeSystemOrigin.C026;
       }

       public PipeSystemDefinition CloneValues()
       {
 
           // MemberwiseClone copies each property value. All of them are strings, ints or an enum,
           // so the copy shares nothing that can be changed in place.
           return this.MemberwiseClone() as PipeSystemDefinition;
       }

       public string Explanation { get; set; }
    }
}
