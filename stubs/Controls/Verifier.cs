// Stand-in for the maker's argument checks (NationalInstruments.Controls.Verifier): a working
// replacement that throws as its callers expect.
using System;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Checks method arguments.
    /// </summary>
    public static class Verifier
    {
        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when the argument is null.
        /// </summary>
        /// <param name="argument">The argument to check.</param>
        /// <param name="name">The name of the argument.</param>
        public static void VerifyArgumentIsNotNull(object argument, string name)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        /// <summary>
        /// Throws an <see cref="ArgumentException"/> when the argument is null or empty:
        /// <see cref="ArgumentNullException"/> for null.
        /// </summary>
        /// <param name="argument">The argument to check.</param>
        /// <param name="name">The name of the argument.</param>
        public static void VerifyArgumentIsNotNullOrEmpty(string argument, string name)
        {
            VerifyArgumentIsNotNull(argument, name);
            if (argument.Length == 0)
            {
                throw new ArgumentException("The string must not be empty.", name);
            }
        }
    }
}
