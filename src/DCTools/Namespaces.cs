// The maker's library namespaces the game's files import. Each of the library's types is also used
// from files that do not import these, so the types are global and the namespaces stay empty.
namespace DCTools.Sound { }
namespace DCTools.Utility { }
namespace DCTools.Manager { }
namespace DCTools.Backend32.Firebase { }
