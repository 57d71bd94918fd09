/*
 * Describes a segment by schedule type name, material name and roughness, which is 0.01 unless
 * set, together with a list of size entries that stays null until assigned.
 */
using System.Collections.Generic;

namespace RalneFen.Definitions
{
    public class PipeSegmentDefinition
    {
        public string PipeScheduleTypeName { get; set; }
        public string MaterialName { get; set; }
        private double m_roughNess = 0.01;

        public double RoughNess
        {
            get { return m_roughNess; }
            set { m_roughNess = value; }
        }


        public List<MepSizeDefinition> MepSizeDefinitions { get; set; }
    }
}
