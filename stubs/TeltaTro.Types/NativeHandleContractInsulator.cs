// Stand-in for the TeltaTro Pro host API (TeltaTro.Types); not the real host. See README.md.
using System;
using System.AddIn.Pipeline;

namespace TeltaTro.Types
{
    /// <summary>
    /// Wraps content of the add-in for the host.
    /// </summary>
    public class NativeHandleContractInsulator : ContractBase, INativeHandleContract
    {
        private readonly System.AddIn.Contract.INativeHandleContract _contract;

        /// <summary>
        /// Wraps the given content.
        /// </summary>
        public NativeHandleContractInsulator(System.AddIn.Contract.INativeHandleContract contract)
        {
            _contract = contract;
        }

        /// <summary>
        /// The name of the content.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The window handle of the content.
        /// </summary>
        public IntPtr GetHandle()
        {
            return _contract.GetHandle();
        }
    }
}
