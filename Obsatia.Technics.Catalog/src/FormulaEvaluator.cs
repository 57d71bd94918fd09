using System;
using System.Linq;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Collects named values for a formula and hands them to the evaluator before each evaluation.
    /// Port values become names built from a prefix plus the port number, for example a diameter of
    /// 250 on port 2 becomes "D2" = 250.
    /// </summary>
    public class FormulaEvaluator
    {
        #region members

        // collections
        private FormulaPortCollection m_diameterPoort = new FormulaPortCollection();

        private FormulaPortCollection m_diameterInnerPoort = new FormulaPortCollection();
        
        private FormulaPortCollection m_diameterOuterPoort = new FormulaPortCollection();
        
        private FormulaPortCollection m_breedtePoort = new FormulaPortCollection();

        private FormulaPortCollection m_hoogtePoort = new FormulaPortCollection();

        private FormulaPortCollection m_zaagmaatPoort = new FormulaPortCollection();     

        private FormulaParameterCollection m_hulpstukEigenschap = new FormulaParameterCollection();

        private FormulaPortParameterCollection m_poortEigenschap = new FormulaPortParameterCollection();

        // Evaluator
        private DotNetEvaluator m_dotNetEvaluator = new DotNetEvaluator();

        // uitwendigeDL
        private double m_uitwendigeDiameterDL;
        /// <summary>
        /// Each Set flag records whether the matching value was assigned, so an unassigned value is
        /// left out of the evaluation instead of being passed as 0.
        /// </summary>
        private bool m_uitwendigeDiameterDLSet;
        private double m_uitwendigeBreedteDL;
        private bool m_uitwendigeBreedteDLSet;
        private double m_uitwendigeHoogteDL;
        private bool m_uitwendigeHoogteDLSet;

        // hulpstukHoek
        private double m_hulpstukHoek;
        private bool m_hulpstukHoekSet;
        #endregion

        /// <summary>
        /// Reset
        /// </summary>
        public void Reset()
        {
            // Reset clears every collection and every Set flag; the stored numbers stay but are no
            // longer passed to formulas.
            ClearDiameters();
            ClearBreedtes();
            ClearHoogtes();
            ClearZaagmaten();
            m_uitwendigeDiameterDLSet = false;
            m_uitwendigeBreedteDLSet = false;
            m_uitwendigeHoogteDLSet = false;
            ClearParameters();
            ClearPortParameters();
            m_hulpstukHoekSet = false;
        }

        #region diameterpoorten

        /// <summary>
        /// Adds a diameter to main diameter collection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="value"></param>
        public void AddDiameter(int port, double value)
        {
            // Add throws when the port already exists in the keyed collection; use SetDiameter to
            // replace a value.
            FormulaPort formulaPort = new FormulaPort();
            formulaPort.Value = value;
            formulaPort.Port = port;
            m_diameterPoort.Add(formulaPort);
        }

        /// <summary>
        /// Adds a diameter to main inner diameter collection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="value"></param>
        public void AddInnerDiameter(int port, double value)
        {
            FormulaPort formulaPort = new FormulaPort();
            formulaPort.Value = value;
            formulaPort.Port = port;
            m_diameterInnerPoort.Add(formulaPort);
        }

        /// <summary>
        /// Adds a diameter to main outer diameter collection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="value"></param>
        public void AddOuterDiameter(int port, double value)
        {
            FormulaPort formulaPort = new FormulaPort();
            formulaPort.Value = value;
            formulaPort.Port = port;
            m_diameterOuterPoort.Add(formulaPort);
        }

        /// <summary>
        /// Sets a diameter to main diameter collection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="value"></param>
        public void SetDiameter(int port, double value)
        {
            // Overwrites the value for an existing port, otherwise adds it, so repeated calls
            // never throw on a duplicate port.
            if (m_diameterPoort.Contains(port))
            {
                m_diameterPoort[port].Value = value;
            }
            else
            {
                AddDiameter(port, value);
            }
        }

        /// <summary>
        /// Clear all diameterpoorten 
        /// </summary>
        public void ClearDiameters()
        {
            // Clears inner and outer diameters together with the main diameters; there is no
            // separate clear for them.
            m_diameterPoort.Clear();
            m_diameterInnerPoort.Clear();
            m_diameterOuterPoort.Clear();
        }
        #endregion

        #region breedtepoorten

        /// <summary>
        /// Adds a width to main width collection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="value"></param>
        public void AddBreedte(int port, double value)
        {
            FormulaPort formulaPort = new FormulaPort();
            formulaPort.Value = value;
            formulaPort.Port = port;
            m_breedtePoort.Add(formulaPort);
        }

        /// <summary>
        /// Sets a width to main width collection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="value"></param>
        public void SetBreedte(int port, double value)
        {
            if (m_breedtePoort.Contains(port))
            {
                m_breedtePoort[port].Value = value;
            }
            else
            {
                AddBreedte(port, value);
            }
        }

        /// <summary>
        /// Clear all Breedtepoorten
        /// </summary>
        public void ClearBreedtes()
        {
            m_breedtePoort.Clear();
        }
        #endregion

        #region hoogtepoorten

        /// <summary>
        /// Adds a height to main height collection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="value"></param>
        public void AddHoogte(int port, double value)
        {
            FormulaPort formulaPort = new FormulaPort();
            formulaPort.Value = value;
            formulaPort.Port = port;
            m_hoogtePoort.Add(formulaPort);
        }

        /// <summary>
        /// Sets a height to main height collection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="value"></param>
        public void SetHoogte(int port, double value)
        {
            if (m_hoogtePoort.Contains(port))
            {
                m_hoogtePoort[port].Value = value;
            }
            else
            {
                AddHoogte(port, value);
            }
        }

        /// <summary>
        /// Clear all Hoogtepoorten
        /// </summary>
        public void ClearHoogtes()
        {
            m_hoogtePoort.Clear();
        }
        #endregion

        #region zaagmaatpoorten

        /// <summary>
        /// Adds a saw size to main saw size collection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="value"></param>
        public void AddZaagmaat(int port, double value)
        {
            FormulaPort formulaPort = new FormulaPort();
            formulaPort.Value = value;
            formulaPort.Port = port;
            m_zaagmaatPoort.Add(formulaPort);
        }

        /// <summary>
        /// Sets a saw size to main saw size collection
        /// </summary>
        /// <param name="port"></param>
        /// <param name="value"></param>
        public void SetZaagmaat(int port, double value)
        {
            if (m_zaagmaatPoort.Contains(port))
            {
                m_zaagmaatPoort[port].Value = value;
            }
            else
            {
                AddZaagmaat(port, value);
            }
        }

        /// <summary>
        /// Clear all zaagmaatpoorten
        /// </summary>
        public void ClearZaagmaten()
        {
            m_zaagmaatPoort.Clear();
        }
        #endregion

        #region uitwendigeDL

        /// <summary>
        /// Uitwendige Diameter DL
        /// </summary>
        public double UitwendigeDiameterDL
        {
            get { return m_uitwendigeDiameterDL; }
            set
            {
                m_uitwendigeDiameterDL = value;
                m_uitwendigeDiameterDLSet = true;
            }
        }

        /// <summary>
        /// Uitwendige breedte DL
        /// </summary>
        public double UitwendigeBreedteDL
        {
            get { return m_uitwendigeBreedteDL; }
            set
            {
                m_uitwendigeBreedteDL = value;
                m_uitwendigeBreedteDLSet = true;
            }
        }

        /// <summary>
        /// Uitwendige hoogte DL
        /// </summary>
        public double UitwendigeHoogteDL
        {
            get { return m_uitwendigeHoogteDL; }
            set
            {
                m_uitwendigeHoogteDL = value;
                m_uitwendigeHoogteDLSet = true;
            }
        }
        #endregion

        #region eigenschappen

        /// <summary>
        /// Add parameter to collection
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void AddParameter(string name, object value)
        {
            // Add throws if a parameter with the same name already exists; SetParameter updates
            // instead.
            FormulaParameter formulaParameter = new FormulaParameter();
            formulaParameter.Code = name;
            formulaParameter.Value = value;
            m_hulpstukEigenschap.Add(formulaParameter);
        }

        /// <summary>
        /// Set paramter for collection
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void SetParameter(string name, object value)
        {
            if (m_hulpstukEigenschap.Contains(name))
            {
                m_hulpstukEigenschap[name].Value = value;
            }
            else
            {
                AddParameter(name, value);
            }
        }

        /// <summary>
        /// Clear all  collection
        /// </summary>
        public void ClearParameters()
        {
            m_hulpstukEigenschap.Clear();
        }

        /// <summary>
        ///  Add port parameter in a keyed collection 
        /// </summary>
        /// <param name="port"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void AddPortParameter(int port, string name, object value)
        {
            FormulaParameter formulaParameter = new FormulaParameter();
            formulaParameter.Code = name;
            formulaParameter.Value = value;
            // A port's first parameter creates its own collection keyed by port; later ones are
            // added to it and throw if the name repeats on that port.
            if (m_poortEigenschap.Contains(port))
            {
                m_poortEigenschap[port].Add(formulaParameter);
            }
            else
            {
                FormulaParameterCollection formulaParameterCollection = new FormulaParameterCollection();
                formulaParameterCollection.Port = port;
                formulaParameterCollection.Add(formulaParameter);
                m_poortEigenschap.Add(formulaParameterCollection);
            } 
        }

        /// <summary>
        /// Set port parameter in a keyed collection 
        /// </summary>
        /// <param name="port"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void SetPortParameter(int port, string name, object value)
        {
            // Updates the named value if the port and name already exist, otherwise adds it.
            if (m_poortEigenschap.Contains(port))
            {
                FormulaParameterCollection formulaParameterCollection = m_poortEigenschap[port];
                if (formulaParameterCollection.Contains(name))
                {
                    formulaParameterCollection[name].Value = value;
                }
                else
                {
                    AddPortParameter(port, name, value);
                }
            }
            else
            {
                AddPortParameter(port, name, value);
            }
        }

        /// <summary>
        /// Clear all Portparameters
        /// </summary>
        public void ClearPortParameters()
        {
            m_poortEigenschap.Clear();
        }
        #endregion

        #region hulpstukHoek

        /// <summary>
        /// Hulpstuk Hoek
        /// </summary>
        public double HulpstukHoek
        {
            get { return m_hulpstukHoek; }
            set
            {
                m_hulpstukHoek = value;
                m_hulpstukHoekSet = true;
            }
        }
        #endregion

        #region formule
        /// <summary>
        /// Set Parameters for evaluation of formula
        /// </summary>
        /// <param name="evaluator"></param>
        private void SetParameters(IEvaluator evaluator)
        {
            // All previous items are cleared first, so each evaluation sees only the current
            // values.
            evaluator.ClearItems();
            string poortChar = "D";
            foreach (FormulaPort formulaPort in m_diameterPoort)
            {
                evaluator.AddDoubleItem(poortChar + formulaPort.Port, (double)formulaPort.Value);
            }
            poortChar = "DI";
            foreach (FormulaPort formulaPort in m_diameterInnerPoort)
            {
                evaluator.AddDoubleItem(poortChar + formulaPort.Port, (double)formulaPort.Value);
            }
            // An outer diameter on port 1 is named "DU1", while UitwendigeDiameterDL below is
            // named plain "DU", so the two do not collide.
            poortChar = "DU";
            foreach (FormulaPort formulaPort in m_diameterOuterPoort)
            {
                evaluator.AddDoubleItem(poortChar + formulaPort.Port, (double)formulaPort.Value);
            }

            poortChar = "B";
            foreach (FormulaPort formulaPort in m_breedtePoort)
            {
                evaluator.AddDoubleItem(poortChar + formulaPort.Port, (double)formulaPort.Value);
            }
            poortChar = "H";
            foreach (FormulaPort formulaPort in m_hoogtePoort)
            {
                evaluator.AddDoubleItem(poortChar + formulaPort.Port, (double)formulaPort.Value);
            }

            poortChar = "ZM";
            foreach (FormulaPort formulaPort in m_zaagmaatPoort)
            {
                evaluator.AddDoubleItem(poortChar + formulaPort.Port, (double)formulaPort.Value);
            }

            if (m_uitwendigeDiameterDLSet)
            {
                evaluator.AddDoubleItem("DU", m_uitwendigeDiameterDL);
            }

            if (m_uitwendigeBreedteDLSet)
            {
                evaluator.AddDoubleItem("BU", m_uitwendigeBreedteDL);
            }

            if (m_uitwendigeHoogteDLSet)
            {
                evaluator.AddDoubleItem("HU", m_uitwendigeHoogteDL);
            }

            foreach (FormulaParameter formulaParameter in m_hulpstukEigenschap)
            {
                if (formulaParameter.Value != null)
                {
                    object value = formulaParameter.Value;
                    // Strings are passed as string items; any other non-null value is cast to
                    // double, so an int or other boxed type throws an invalid cast exception. Null
                    // values are skipped.
                    if (value.GetType() == typeof(string))
                    {
                        evaluator.AddStringItem(formulaParameter.Code, (string)value);
                    }
                    else
                    {
                        evaluator.AddDoubleItem(formulaParameter.Code, (double)value);
                    }
                }
            }

            foreach (FormulaParameterCollection formulaParameterCollection in m_poortEigenschap)
            {
                foreach (FormulaParameter formulaParameter in formulaParameterCollection)
                {
                    if (formulaParameter.Value != null)
                    {
                        object value = formulaParameter.Value;
                        if (value.GetType() == typeof(string))
                        {
                            // Port parameter names get the port number appended, for example code
                            // "L" on port 3 becomes "L3".
                            evaluator.AddStringItem(formulaParameter.Code + formulaParameterCollection.Port, (string)value);
                        }
                        else
                        {
                            evaluator.AddDoubleItem(formulaParameter.Code + formulaParameterCollection.Port, (double)value);
                        }
                    }
                }
            }

            // The angle is added last and only when it has been set.
            if (m_hulpstukHoekSet)
            {
                evaluator.AddDoubleItem("HK", (double)m_hulpstukHoek);
            }
        }

        /// <summary>
        /// Evaluate code for an double type result
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public double EvaluateDouble(string code) 
        {
            // The same evaluator instance is reused and its items are rebuilt on each call, so
            // concurrent calls on one FormulaEvaluator share state.
            IEvaluator evaluator = m_dotNetEvaluator;
            SetParameters(evaluator);
            return evaluator.EvaluateDouble(code);
        }

        /// <summary>
        /// Evaluate code for an double type result with a default value
        /// </summary>
        /// <param name="code"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public double EvaluateDouble(string code, double defaultValue)
        {
            IEvaluator evaluator = m_dotNetEvaluator;
            SetParameters(evaluator);
            return evaluator.EvaluateDouble(code, defaultValue);
        }

        /// <summary>
        /// Evaluate code for an string type resul
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public string EvaluateString(string code)  
        {
            IEvaluator evaluator = m_dotNetEvaluator;
            SetParameters(evaluator);
            return evaluator.EvaluateString(code);
        }

        /// <summary>  
        /// Evaluate code for an string type result with a default value
        /// </summary>
        /// <param name="code"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public string EvaluateString(string code, string defaultValue) 
        {
            IEvaluator evaluator = m_dotNetEvaluator;
            SetParameters(evaluator);
            return evaluator.EvaluateString(code,defaultValue);
        }

        /// <summary>
        /// Evaluate code for an double array type result
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public double[] EvaluateDoubleArray(string code)
        {
            IEvaluator evaluator = m_dotNetEvaluator;
            SetParameters(evaluator);
            // The text is split at every comma, so a comma inside a single expression also splits
            // it. Spaces are removed from each part before evaluation; "1, 2+3" gives two values,
            // 1 and 5.
            string[] codes = code.Split(new char[] { ',' });
            double[] values = new double[codes.Length];
            for(int i = 0; i < values.Length;i++)
            {
                code = codes[i];
                values[i] = evaluator.EvaluateDouble(code.Replace(" ", ""));
            }
            return values;
        }
        #endregion
    }


    public class FormulaParameter
    {
        #region members

        private string m_code = "";
        private object m_value;
        #endregion

        /// <summary>
        /// Parameter code
        /// </summary>
        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }
        
        /// <summary>
        /// This code value
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null code is shown as an empty string.
            if (m_code == null)
                return "";
            return m_code;
        }
    
        /// <summary>
        /// Parameter value
        /// </summary>
        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

    }

    /// <summary>
    /// Keyed collection of FormulaParameter
    /// </summary>
    public class FormulaParameterCollection : System.Collections.ObjectModel.KeyedCollection<string,FormulaParameter>
    {
        private int port;

        /// <summary>
        /// Keyed Collection code
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override string GetKeyForItem(FormulaParameter item)
        {
            // The code is the key, so codes must be unique within one collection, and changing
            // Code after the item is added does not update the key.
            return item.Code;
        }

        /// <summary>
        /// Port number of collection
        /// </summary>
        public int Port
        {
            get { return port; }
            set { port = value; }
        }
    }

    public class FormulaPort
    {
        #region members
        private int m_port;

        private object m_value;

        #endregion

        #region Port - value pair
        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        #endregion
    }

    /// <summary>
    /// Keyed colleciton of FormulaPort
    /// </summary>
    class FormulaPortCollection : System.Collections.ObjectModel.KeyedCollection<int,FormulaPort>
    {
        /// <summary>
        /// Keyed collection is the port number
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override int GetKeyForItem(FormulaPort item)
        {
            // The port number is the key, so each port appears at most once per collection.
            return item.Port;
        }
    }
    /// <summary>
    /// Keyed collection of FormulaParameterCollection
    /// </summary>
    public class FormulaPortParameterCollection : System.Collections.ObjectModel.KeyedCollection<int,FormulaParameterCollection>
    {
        /// <summary>
        /// Port number is keyed collection
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override int GetKeyForItem(FormulaParameterCollection item)
        {
            // The collection's Port is the key, so it must be set before the collection is added.
            return item.Port;
        }
    }
}
