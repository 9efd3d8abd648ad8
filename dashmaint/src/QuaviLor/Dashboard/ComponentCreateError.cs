/*
 * Holds the details of one failed component creation as six settable properties, each a plain
 * pass-through to its own private field with no checks, so unset strings read back as null and the
 * number as 0.
 */
using System.Windows.Forms;

namespace QuaviLor.Dashboard 
{
	/// <summary>
	/// Nothing here fills the values in; whoever records the failure sets each property, and any of
	/// them may be left empty or overwritten later, since every setter simply replaces the stored
	/// value.
	/// </summary>
	public class ComponentCreateError
	{
        private int nComponentNumber;
        private string strComponentName;
        private string strErrorMessage;
        private string strInnerException;
        private string strComponentClass;
        private string strErrorCause;

        public string ComponentName 
        {
            set
            {
                this.strComponentName = value;
            }
            get
            {
                return this.strComponentName;
            }
        }

        public string ErrorMessage 
        {
            set
            {
                this.strErrorMessage = value;
            }
            get
            {
                return this.strErrorMessage;
            }
        }

        public string InnerException 
        {
            set
            {
                this.strInnerException = value;
            }
            get
            {
                return this.strInnerException;
            }
        }

        public string ComponentClass 
        {
            set
            {
                this.strComponentClass = value;
            }
            get
            {
                return this.strComponentClass;
            }
        }

        /// <summary>
        /// ComponentNumber has no range check, so negative or zero values are stored as given.
        /// </summary>
        public int ComponentNumber
        {
            set
            {
                this.nComponentNumber = value;
            }
            get
            {
                return this.nComponentNumber;
            }
        }

        public string ErrorCause
        {
            set
            {
                this.strErrorCause = value;
            }
            get
            {
                return this.strErrorCause;
            }
        }

    }
}
