// Stand-in for the Revit API (RevitAPI.dll): parameter filter rules, written from the calls the parts make.
using System;

namespace Autodesk.Revit.DB
{
    public abstract partial class FilterableValueProvider : IDisposable
    {
        internal abstract Parameter ParameterOf(Element element);
        /// <summary>
        /// Dispose does nothing in this stub, whereas Revit's filter classes release their native
        /// objects here; the same holds for the empty Dispose methods of the evaluators and rules
        /// below.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>Gives the value of one parameter of an element, found by the parameter's id.</summary>
    public partial class ParameterValueProvider : FilterableValueProvider
    {
        public ParameterValueProvider(ElementId parameter) { Parameter = parameter; }
        public ElementId Parameter { get; set; }

        internal override Parameter ParameterOf(Element element)
        {
            foreach (Parameter p in element.Parameters)
                if (p.Id == Parameter) return p;
            // Every element answers ID_PARAM with its own id.
            if (Parameter.IntegerValue == (int)BuiltInParameter.ID_PARAM)
            {
                Parameter id = new Parameter(new InternalDefinition("ID", new ForgeTypeId(), BuiltInParameter.ID_PARAM)) { StorageType = StorageType.ElementId };
                id.CopyValueFrom(element.Id);
                return id;
            }
            return null;
        }
    }

    public abstract partial class FilterStringRuleEvaluator : IDisposable
    {
        public abstract bool Evaluate(string lhs, string rhs, bool caseSensitive);
        protected static StringComparison Comparison(bool caseSensitive) => caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
        public void Dispose() { }
    }

    public partial class FilterStringEquals : FilterStringRuleEvaluator
    {
        public override bool Evaluate(string lhs, string rhs, bool caseSensitive) => string.Equals(lhs, rhs, Comparison(caseSensitive));
    }

    public partial class FilterStringBeginsWith : FilterStringRuleEvaluator
    {
        public override bool Evaluate(string lhs, string rhs, bool caseSensitive) => lhs.StartsWith(rhs, Comparison(caseSensitive));
    }

    public partial class FilterStringEndsWith : FilterStringRuleEvaluator
    {
        public override bool Evaluate(string lhs, string rhs, bool caseSensitive) => lhs.EndsWith(rhs, Comparison(caseSensitive));
    }

    public partial class FilterStringContains : FilterStringRuleEvaluator
    {
        public override bool Evaluate(string lhs, string rhs, bool caseSensitive) => lhs.IndexOf(rhs, Comparison(caseSensitive)) >= 0;
    }

    public partial class FilterStringGreater : FilterStringRuleEvaluator
    {
        public override bool Evaluate(string lhs, string rhs, bool caseSensitive) => string.Compare(lhs, rhs, Comparison(caseSensitive)) > 0;
    }

    public partial class FilterStringLess : FilterStringRuleEvaluator
    {
        public override bool Evaluate(string lhs, string rhs, bool caseSensitive) => string.Compare(lhs, rhs, Comparison(caseSensitive)) < 0;
    }

    public abstract partial class FilterRule : IDisposable
    {
        public abstract bool ElementPasses(Element element);
        public void Dispose() { }
    }

    /// <summary>Compares the provided string value of an element with RuleString; case-insensitive unless asked.</summary>
    public partial class FilterStringRule : FilterRule
    {
        private readonly FilterableValueProvider m_valueProvider;
        private readonly FilterStringRuleEvaluator m_evaluator;

        public FilterStringRule(FilterableValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString)
            : this(valueProvider, evaluator, ruleString, false) { }

        public FilterStringRule(FilterableValueProvider valueProvider, FilterStringRuleEvaluator evaluator, string ruleString, bool caseSensitive)
        {
            m_valueProvider = valueProvider ?? throw new ArgumentNullException(nameof(valueProvider));
            m_evaluator = evaluator ?? throw new ArgumentNullException(nameof(evaluator));
            RuleString = ruleString ?? throw new ArgumentNullException(nameof(ruleString));
            CaseSensitive = caseSensitive;
        }

        public string RuleString { get; set; }
        public bool CaseSensitive { get; }
        public FilterStringRuleEvaluator GetEvaluator() => m_evaluator;
        public FilterableValueProvider GetValueProvider() => m_valueProvider;

        public override bool ElementPasses(Element element)
        {
            Parameter parameter = m_valueProvider.ParameterOf(element);
            if (parameter == null || parameter.StorageType != StorageType.String) return false;
            return m_evaluator.Evaluate(parameter.AsString() ?? string.Empty, RuleString, CaseSensitive);
        }
    }

    public partial class ElementParameterFilter : ElementFilter
    {
        private readonly System.Collections.Generic.IList<FilterRule> m_rules;
        public ElementParameterFilter(FilterRule rule) : this(rule, false) { }
        public ElementParameterFilter(FilterRule rule, bool inverted) : base(inverted) { m_rules = new[] { rule }; }
        public ElementParameterFilter(System.Collections.Generic.IList<FilterRule> rules) : this(rules, false) { }
        public ElementParameterFilter(System.Collections.Generic.IList<FilterRule> rules, bool inverted) : base(inverted) { m_rules = rules; }
        internal override bool Matches(Element element) => System.Linq.Enumerable.All(m_rules, r => r.ElementPasses(element));
    }
}
