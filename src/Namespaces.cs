// Namespaces that node files import and take nothing from yet.
namespace flowgraph.variables {
}

namespace flowgraph.operators {
}

namespace InitializationPhasing {
}
