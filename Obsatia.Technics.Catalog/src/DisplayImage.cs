/*
 * Holds one catalog image: an id, a code, a description, an ImagePad string and a
 * System.Drawing.Image, each with a plain getter and setter. ToString returns the code, or "" when
 * the code has been set to null. All strings start as "", and the Image starts as null.
 */
using System;
using System.Drawing;

namespace Obsatia.Technics.Catalog 
{
    /// <summary>
    /// Summary description for DisplayImage.
    /// </summary>
    [Serializable()]
    public class DisplayImage
    {
		#region [ Regions ] 

		#region [ Constructors ]
		
        public DisplayImage()
		{
		}

		#endregion

		#region [ Internal Variables ]
		
		private Int32 m_id;
		
		#endregion

		#region [ Properties ]
		
		public Int32 Id
		{			
			get { return m_id; }
			set { m_id = value;}
		}
		
		public String Code
		{
			get { return m_code;}
			set { m_code = value;}
		}
		
        /// <returns>
        /// "" if m_code == null, else return's m_code
        /// </returns>
		public override String ToString()
		{
			if (m_code == null) 
			{
                return "";
			}
			return m_code;
		}
		
		public String Description
		{
			get { return m_description;}
			set { m_description = value;}
		}

        public String ImagePad
        {
            get { return m_imagePad; }
            set { m_imagePad = value; }
        }

        public Image Image
        {
            get { return m_image; }
            set { m_image = value; }
        }

        #endregion

        #region [ Fields ]

        private String m_code = "";
        private String m_description = "";
        private String m_imagePad = "";
        /// <summary>
        /// Has no initializer, so Image is null until a caller assigns one.
        /// </summary>
        private Image m_image;

        #endregion

        #endregion
    }
}
