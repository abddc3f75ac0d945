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
            MethodInfo method = Find(subroutineName, args.Length);
            if (method == null)
            {
                throw new MissingMethodException(_addIn.GetType().Name, subroutineName);
            }

            method.Invoke(_addIn, args.Cast<object>().ToArray());
        }

        /// <summary>
        /// Calls a handler the host calls on its happenings (such as SelChangedHandler), if the application has it.
        /// </summary>
        public void CallHandler(string handlerName)
        {
            Find(handlerName, 0)?.Invoke(_addIn, new object[0]);
        }

        private MethodInfo Find(string name, int argumentCount)
        {
            return _addIn.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argumentCount);
        }
    }
}
