// Stand-in for Prism.Modularity IModule, IModuleCatalog, ModuleCatalog and ModuleInfo (Prism.Wpf.dll, Prism 6).
using System;
using System.Collections.Generic;

namespace Prism.Modularity
{
    /// <summary>
    /// A module; the bootstrapper builds it through the container and calls Initialize.
    /// </summary>
    public interface IModule
    {
        void Initialize();
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }
    }

    public class ModuleInfo
    {
        public ModuleInfo(string type)
        {
            ModuleType = type;
        }

        /// <summary>
        /// Assembly-qualified name of the module's type.
        /// </summary>
        public string ModuleType { get; private set; }
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules
        {
            get { return _modules; }
        }

        public ModuleCatalog AddModule(Type moduleType)
        {
            _modules.Add(new ModuleInfo(moduleType.AssemblyQualifiedName));
            return this;
        }
    }
}
