/*
 * Describes a parameter to create, with its group, type, instance flag and formula.
 */
namespace RalneFen.Definitions
{
    public class ParameterData
    {
        public string ParameterName { get; set; }
        public string ParameterDescription { get; set; }
        public string ParameterGroup { get; set; }
        public string ParameterType { get; set; }
        public bool IsInst { get; set; }

        /// <summary>
        /// Defaults to true, unlike IsInst, which starts false as every unset bool does.
        /// </summary>
        private bool m_allowUserModify = true;
        public bool AllowUserModify
        {
            get { return m_allowUserModify; }
            set { m_allowUserModify = value; }
        }

        public string Formula { get; set; }
        
    }
   
}
