// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System;
using System.Linq;
using System.Reflection;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// The MapBasic application the in-memory host runs for an add-in. Its subroutines are the add-in's
    /// public methods of the same name (as a MapBasic program declares methods of its .NET assembly).
    /// </summary>
    public class MapBasicApplication : IMapBasicApplication
    {
        private readonly object _addIn;

        /// <summary>
        /// Creates the application of an add-in.
        /// </summary>
        public MapBasicApplication(object addIn)
        {
            _addIn = addIn;
        }

        /// <summary>
        /// Calls the subroutine with the given string arguments.
        /// </summary>
        public void CallMapBasicSubroutine(string subroutineName, params string[] args)
        {
            MethodInfo method = _addIn.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == subroutineName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new MissingMethodException(_addIn.GetType().Name, subroutineName);
            }

            method.Invoke(_addIn, args.Cast<object>().ToArray());
        }
    }
}
