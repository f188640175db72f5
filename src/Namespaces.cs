// Namespaces that files import and take nothing from.
namespace flowgraph.variables {
}

namespace flowgraph.operators {
}

namespace InitializationPhasing {
}

namespace Saga.Security {
}

namespace Star.Rework {
}

namespace Saga.Battle {
}

namespace Saga.Events {
}

namespace AppWarpNet {
}

namespace Saga.App42 {
}

namespace TheGoblinQueen {
}
