/*
 * Holds the display metadata of a catalog item: a code, a description, application and module
 * strings, and two Picture objects whose codes are exposed as plain string properties.
 * DisplayImage and DimensionImage read through to their picture and return "" when the picture is
 * null. Their setters write into the existing picture instead of replacing it, which works because
 * each instance starts with its own Picture objects. ToString yields Code, or "" if Code was set
 * to null. CatalogDatabaseSource.CreateDisplay produces one of these, and RadiatorController
 * copies its module, application and image onto a Radiator.
 */
using System;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Data.Database.Query;

namespace Obsatia.Technics.Catalog 
{
    /// <summary>
    /// Summary description for Display.
    /// </summary>
    [Serializable()]
    public class Display
    {
        #region [ Regions ] 

        #region [ Internal Variables ]

        private Int32 id;

        #endregion

        #region [ Constructors ]
        
        public Display()
		{
		}

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Internal, so only code in this assembly can read or assign the id.
        /// </summary>
        internal virtual Int32 Id
		{			
			get { return id; }
			set { id = value;}
		}

        public virtual String Code
        {
            get { return m_code; }
            set { m_code = value; }
        }
        

        /// <returns> "" if m_code == null, else return's m_code</returns>
        public override String ToString()
        {
            // Code starts as "" but can be assigned null, so this check keeps ToString from
            // returning null.
            if (m_code == null) {
                return "";
            }
            return m_code;
        }
        
        public virtual String Description
        {
            get { return m_description; }
            set { m_description = value; }
        }
        
        public virtual String DisplayApplication
        {
            get { return m_displayApplication; }
            set { m_displayApplication = value; }
        }

        public virtual String DisplayModule
        {
            get { return m_displayModule; }
            set { m_displayModule = value; }
        }

        internal virtual Picture DisplayPicture
        {
            get { return m_displayPicture; }
            set { m_displayPicture = value; }
        }
        
        public virtual String DisplayImage
        {
            get 
            {
                // The picture can be set to null through the internal property, and then the image
                // code reads as "" rather than failing.
                if( DisplayPicture != null )
                {
                    return DisplayPicture.Code; 
                }
                else
                {
                    return "";
                }
            }
            // Assigns into the current picture, so DisplayPicture must be non-null when this
            // setter runs.
            set { DisplayPicture.Code = value; }
        }

        internal virtual Picture DimensionPicture
        {
            get { return m_dimensionPicture; }
            set { m_dimensionPicture = value; }
        }

        public virtual String DimensionImage
        {
            get 
            {
                if( DimensionPicture != null )
                {
                    return DimensionPicture.Code; 
                }
                else
                {
                    return "";
                }
            }
            // Like DisplayImage, this needs DimensionPicture to be non-null.
            set { DimensionPicture.Code = value; }
        }
        
        #endregion

        #region [ Fields ]

        private String m_code = "";
        private String m_description = "";
        private String m_displayApplication = "";
        /// <summary>
        /// Unlike the other strings, this has no initializer, so DisplayModule reads null until it
        /// is assigned.
        /// </summary>
        private String m_displayModule;

        /// <summary>
        /// A fresh Picture per instance gives both image setters a target from construction onward.
        /// </summary>
        private Picture m_displayPicture = new Picture();
        private Picture m_dimensionPicture = new Picture();

        #endregion

        #endregion
    }
}
