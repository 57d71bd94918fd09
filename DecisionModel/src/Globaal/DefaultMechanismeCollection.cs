/*
 * Base type for default mechanisms, plus a plain collection type for holding them. Each mechanism
 * keeps the GlobaleProcedure it works on and takes its code and description from the subclass. A
 * subclass's Check decides whether the mechanism applies. Calling AddDefaultMechanisme records the
 * instance in the procedure's DefaultMechanismes.
 */
using System.Collections.ObjectModel;

namespace DecisionModel.Globaal
{
    public class DefaultMechanismeCollection : Collection<DefaultMechanisme>
    {
    }

    public abstract class DefaultMechanisme
    {
        protected GlobaleProcedure globaleProcedure;

        public DefaultMechanisme(GlobaleProcedure globaleProcedure)
        {
            this.globaleProcedure = globaleProcedure;
        }

        /// <summary>
        /// Code and Description call the abstract getters on every read, so each subclass alone
        /// decides their values.
        /// </summary>
        public string Code
        {
            get { return GetCode(); }
        }

        public string Description
        {
            get { return GetDescription(); }
        }

        protected abstract string GetCode();

        protected abstract string GetDescription();

        public abstract bool Check();

        protected void AddDefaultMechanisme()
        {
            globaleProcedure.DefaultMechanismes.Add(this);
        }
    }
}
