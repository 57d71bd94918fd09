/*
 * Finds candidate parts for a requested part type through a Determinator's preference lookups. It
 * records the distinct families, subtypes and connection methods of those candidates in its
 * properties. It then keeps only candidates with the required connection methods and hands them to
 * the base class's AddChecked to fill the caller's collection. GetSilent resets all outputs on
 * entry. The three properties describe the candidates from the latest call even when that call
 * returns false after the lookup.
 */
using System;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog.Solution
{
    internal class DeterminatorSolver:SilentSolver
    {
        /// <summary>
        /// GetSilent clears the collection held here before replacing it. A reference kept from an
        /// earlier call is therefore emptied by the next call.
        /// </summary>
        internal PartFamilyCollection Families
        {
            get { return m_families; }
            set { m_families = value; }
        }

        public SubTypeCollection SubTypes
        {
            get { return this.m_subTypes; }
            set { this.m_subTypes = value; }
        }
        
        public ConnectionMethodCollection ConnectionMethods
        {
            get { return this.m_connectionMethods; }
            set { this.m_connectionMethods = value; }
        }


        /// <summary>
        /// This one controller is passed to every Determinator that GetPreferenceParts creates.
        /// </summary>
        private PartController m_partController = new PartController();       

        PartFamilyCollection m_families = new PartFamilyCollection();
        SubTypeCollection m_subTypes = new SubTypeCollection();
        ConnectionMethodCollection m_connectionMethods = new ConnectionMethodCollection();

        /// <summary>
        /// Run the solver and put the parts on the context. With a specifik part code if it is possible
        /// </summary>
        public override bool GetSilent(PartCollection partsPassed, PartType partType,
            ConnectionMethod aansluitMethode,
            ConnectionMethod contraMethode,
            ShapeDimension dimension,
            SplittingSort nodeSort,
            PressureIncrement pressureIncrement,
            double angle,
            PipeSystem pipeSystem,
            PartFamily partFamily,
            ShapeDimension branchDimension,
            ShapeDimension outputDimension,
            Material pipeMaterial,
            bool verticalPart,
            bool risingPart,
            bool rectangularToRound,
            SubType subType,
            SewerTurn sewerTurn)
        {
           
            // Clearing first means an early false return leaves no results from a previous call.
            partsPassed.Clear();
            m_families.Clear();
            m_subTypes.Clear();
            m_connectionMethods.Clear();

            if (partType == null)
            {
                return false;
            }

            // pressureIncrement, partFamily and subType play no part in this lookup.
            // pressureIncrement is used only later by AddChecked.
            PartCollection passedParts = GetPreferenceParts(partType, angle, pipeSystem, dimension, nodeSort, branchDimension, outputDimension, pipeMaterial, verticalPart, risingPart, rectangularToRound, sewerTurn);
            
            if (passedParts == null || passedParts.Count == 0)
            {
                return false;
            }

            //collect the part families of the found parts
            m_families = GetFamilies(passedParts);

            //return all subtypes
            m_subTypes = GetSubTypes(passedParts);

            // Connection methods are gathered before the connection filter. They cover every
            // candidate, including ones that are then dropped.
            m_connectionMethods = GetConnectionMethods(passedParts);

            //reduce the parts to only parts that have the correct connection method
            PartCollection correctConnectionParts = CheckConnectionMethod(passedParts, aansluitMethode, pipeSystem, contraMethode);

            // When this returns false, the families, subtypes and connection methods found above
            // stay set.
            if (correctConnectionParts == null || correctConnectionParts.Count == 0)
            {
                return false;
            }

            //try to connect the correct parts to the contextdiameters
            //return true if connection is complete.
            if (AddChecked(partsPassed, correctConnectionParts, pressureIncrement, dimension, branchDimension, outputDimension, angle, pipeSystem, aansluitMethode, contraMethode))
            {
                return true;
            }

            // Clearing here, together with the clear at entry, makes every false result leave
            // partsPassed empty.
            partsPassed.Clear();
            return false;
        }

        /// <summary>
        /// GetPreferenceParts
        /// </summary>
        private PartCollection GetPreferenceParts(PartType partType, 
            double angle, 
            PipeSystem pipeSystem, 
            ShapeDimension inputDimension, 
            SplittingSort nodeSort, 
            ShapeDimension branchDimension, 
            ShapeDimension outputDimension, 
            Material pipeMaterial,
            bool verticalPart,
            bool risingPart,
            bool rectangularToRound,
            SewerTurn sewerTurn)
        {
            // A missing type or system gives an empty collection rather than null. GetSilent
            // treats both the same.
            PartCollection passedParts = new PartCollection();
            if (partType == null) return passedParts;
            if (pipeSystem == null) return passedParts;

            Determinator determinator = new Determinator(m_partController);

            // Part types are matched by Code, not by reference. Tee and Branch share
            // GetPreferenceTees and differ only in the flag passed (false for a tee, true for a
            // branch).
            if (partType.Code == PartType.Tee.Code)
            {
                passedParts = determinator.GetPreferenceTees(pipeSystem, branchDimension, inputDimension, outputDimension, angle, verticalPart, risingPart, false, rectangularToRound, sewerTurn);
                return passedParts;
            }

            if (partType.Code == PartType.Branch.Code)
            {
                passedParts = determinator.GetPreferenceTees(pipeSystem, branchDimension, inputDimension, outputDimension, angle, verticalPart, risingPart, true, rectangularToRound, sewerTurn);
                return passedParts;
            }

            // Reducers are looked up by pipe system and the input and output dimensions only.
            if (partType.Code == PartType.Reducer.Code)
            {
                passedParts = determinator.GetPreferenceReducers(pipeSystem, inputDimension, outputDimension);
                return passedParts;
            }

            if (partType.Code == PartType.Elbow.Code)
            {
                passedParts = determinator.GetPreferenceElbows(pipeSystem, inputDimension, outputDimension, angle, pipeMaterial, verticalPart, risingPart, sewerTurn);
                return passedParts;
            }

            if (partType.Code == PartType.Cross.Code)
            {
                passedParts = determinator.GetPreferenceCrosses(pipeSystem, branchDimension, inputDimension, outputDimension);
                return passedParts;
            }

            if (partType.Code == PartType.Coupling.Code)
            {
                passedParts = determinator.GetPreferenceCouplings(pipeSystem, inputDimension);
                return passedParts;
            }

            // verticalPart chooses between the vertical and horizontal offset lookups. The other
            // arguments are ignored.
            if (partType.Code == PartType.Offset.Code)
            {
                if (verticalPart) 
                    passedParts = determinator.GetPreferenceVerticalOffset(pipeSystem, inputDimension);
                else passedParts = determinator.GetPreferenceHorizontalOffset(pipeSystem, inputDimension);

                return passedParts;
            }

            if (partType.Code == PartType.Splitting.Code)
            {
                passedParts = determinator.GetPreferenceSplitting(pipeSystem, inputDimension, branchDimension, outputDimension, angle, verticalPart, risingPart, nodeSort);
                return passedParts;
            }

            // Any other part type gives an empty collection, so GetSilent returns false for it.
            return passedParts;

        }

        /// <summary>
        /// Collects subtypes without duplicates by Code, keeping the first part's subtype for each
        /// code. Each part's SubType is read without a null check.
        /// </summary>
        private SubTypeCollection GetSubTypes(PartCollection parts)
        {
            SubTypeCollection subTypes = new SubTypeCollection();

            foreach (Part part in parts)
            {
                if (subTypes.Contains(part.SubType.Code) == false)
                {
                    subTypes.Add(part.SubType);
                }
            }

            return subTypes;
        }

        /// <summary>
        /// Walks every connector of every part. It skips connectors with no method and keeps the
        /// first method seen for each code, in order of appearance.
        /// </summary>
        private ConnectionMethodCollection GetConnectionMethods(PartCollection parts)
        {
            ConnectionMethodCollection methods = new ConnectionMethodCollection();

            foreach (Part part in parts)
            {
                ConnectorCollection connectors = part.GetConnectors();
                foreach (Connector connector in connectors)
                {
                    if (connector.ConnectionMethod != null && methods.Contains(connector.ConnectionMethod.Code) == false)
                    {
                        methods.Add(connector.ConnectionMethod);
                    }
                }
            }

            return methods;
        }

        /// <summary>
        /// Families are deduplicated by Code. Parts whose node implementation has no family are
        /// skipped.
        /// </summary>
        private PartFamilyCollection GetFamilies(PartCollection parts)
        {
            PartFamilyCollection families = new PartFamilyCollection();

            foreach (Part part in parts)
            {
                if (part.NodeImplementation.PartFamily != null && families.Contains(part.NodeImplementation.PartFamily.Code) == false)
                {
                    families.Add(part.NodeImplementation.PartFamily);
                }
            }

            return families;
        }


    }
}
