/*
 * Shared base for chain components: holds the name and the context used to report completion.
 */
using Welvetro.MSystemHlp;
using System.Diagnostics;

namespace LORRAVEX.Model.INetAvailManager.Components
{
    internal class ComponentBase
    {
        internal readonly IComponentContext _context;

        internal ComponentBase(IComponentContext context, string name)
        {
            Name = name;
            _context = context;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Removed from builds unless INETACTION_DEBUG is defined.
        /// </summary>
        [Conditional("INETACTION_DEBUG")]
        internal void DebugOutINETACTION(string str)
        {
            OutputHelper.WriteLine(string.Format("iacl:<{0}> {1}", Name, str));
        }
    }
}
