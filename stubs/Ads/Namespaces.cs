// Stands in for the namespaces Color3 and Color3Runtime that some scripts import (InputTest, Medal*) and use nothing from.
namespace Color3 { internal class Placeholder {} }
namespace Color3Runtime { internal class Placeholder {} }
