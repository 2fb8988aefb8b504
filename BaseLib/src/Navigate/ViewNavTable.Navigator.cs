using System;
using ErrorLib;

namespace BaseLib.Navigate
{
    public partial class ViewNavTable
    {
        /// <summary>
        /// Creates the navigator that pages, filters and opens the records this view shows; every
        /// view of an entity list overrides it. The constructor calls it (outside the designer),
        /// before the derived class's own constructor body runs.
        /// </summary>
        public virtual INavigator InitializeNavigator(INavigatorExView view)
        {
            throw new NotSupportedException(string.Format(
                "{0} must override InitializeNavigator to provide its navigator.", GetType().FullName));
        }

        /// <summary>
        /// As <see cref="ProcessNavigatorException(Exception, FlexiCRMErrorCode)"/>, for an action
        /// with no error code of its own: an unrecognised failure is reported as unexpected.
        /// </summary>
        public void ProcessNavigatorException(Exception exc)
        {
            ProcessNavigatorException(exc, FlexiCRMErrorCode.Unspecified);
        }
    }
}
