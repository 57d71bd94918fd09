// Namespaces that only a using line names; declared empty once so those usings resolve.
namespace DecisionModel.Extensions { }
namespace DecisionModel.Common.Query { }
namespace DecisionModel.MaterialController { }
namespace DecisionModel.IOClasses { }
namespace DecisionModel.Controlling { }
namespace DecisionModel.Knoop { }
namespace DecisionModel.Classificatie { }
