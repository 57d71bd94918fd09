namespace Obsatia.Technics.Catalog
{
    public class Error
    {
        /// <summary>
        /// Returns a placeholder part that marks an error
        /// </summary>
        /// <returns></returns>
        public Part GetPart()
        {
            // The part is marked only by its display module "Error" and a single numerical display
            // parameter D.
            Part part = new Part();
            part.DisplayApplication = "C#";
            part.DisplayModule = "Error";
            part.AddDisplayParameter(new DisplayParameter("D", ParameterType.Numerical, (object)100.9));
            return part;
        }
    }
}
