/*
 * Defines the ErrorForms branch of a language file for XmlSerializer. ErrorFormsClass takes
 * numbered message strings directly and two nested groups, Labels and Buttons, each read into its
 * own object. As elsewhere, an absent element leaves its field null.
 */
namespace QuaviLor.Dashboard.Translation
{
    /// <summary>
    /// Reached at Program/ErrorForms through ProgramClass.ErrorForms. Numbered pairs such as
    /// FileLoadException1 and FileLoadException2 are separate elements, and FNFOther has only a
    /// first part.
    /// </summary>
    public class ErrorFormsClass {

        [System.Xml.Serialization.XmlElementAttribute("ArgumentNullException1")]
        public string ArgumentNullException1;

        [System.Xml.Serialization.XmlElementAttribute("ArgumentNullException2")]
        public string ArgumentNullException2;

        [System.Xml.Serialization.XmlElementAttribute("ArgumentNullReflection1")]
        public string ArgumentNullReflection1;

        [System.Xml.Serialization.XmlElementAttribute("ArgumentNullReflection2")]
        public string ArgumentNullReflection2;

        [System.Xml.Serialization.XmlElementAttribute("FileLoadException1")]
        public string FileLoadException1;

        [System.Xml.Serialization.XmlElementAttribute("FileLoadException2")]
        public string FileLoadException2;

        [System.Xml.Serialization.XmlElementAttribute("FNFAssembly1")]
        public string FNFAssembly1;

        [System.Xml.Serialization.XmlElementAttribute("FNFAssembly2")]
        public string FNFAssembly2;

        [System.Xml.Serialization.XmlElementAttribute("FNFFeature1")]
        public string FNFFeature1;

        [System.Xml.Serialization.XmlElementAttribute("FNFFeature2")]
        public string FNFFeature2;

        [System.Xml.Serialization.XmlElementAttribute("FNFOther1")]
        public string FNFOther1;

        [System.Xml.Serialization.XmlElementAttribute("InvalidOperation1")]
        public string InvalidOperation1;

        [System.Xml.Serialization.XmlElementAttribute("InvalidOperation2")]
        public string InvalidOperation2;

        [System.Xml.Serialization.XmlElementAttribute("NullReference1")]
        public string NullReference1;

        /// <summary>
        /// If the Labels element is missing, Labels is null and any access such as Labels.Main
        /// throws NullReferenceException, even though the string fields above loaded.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Labels")]
        public LabelClass Labels;

        [System.Xml.Serialization.XmlElementAttribute("Buttons")]
        public ButtonClass Buttons;
    }

    /// <summary>
    /// Each of the six strings is read from the child of Labels that has the same name, so
    /// ErrorType under Buttons would not reach this class.
    /// </summary>
    public class LabelClass 
    {
        [System.Xml.Serialization.XmlElementAttribute("Main")]
        public string Main;

        [System.Xml.Serialization.XmlElementAttribute("ErrorType")]
        public string ErrorType;

        [System.Xml.Serialization.XmlElementAttribute("Component")]
        public string Component;

        [System.Xml.Serialization.XmlElementAttribute("Assembly")]
        public string Assembly;

        [System.Xml.Serialization.XmlElementAttribute("WhatToDo")]
        public string WhatToDo;

        [System.Xml.Serialization.XmlElementAttribute("LetPublisherKnow")]
        public string LetPublisherKnow;
    }

    /// <summary>
    /// Filled from the Buttons element under ErrorForms. These strings are separate from
    /// ProgramGeneral, so general OK or Cancel text is not taken from here.
    /// </summary>
    public class ButtonClass
    {
        [System.Xml.Serialization.XmlElementAttribute("Repair")]
        public string Repair;

        [System.Xml.Serialization.XmlElementAttribute("Uninstall")]
        public string Uninstall;

        [System.Xml.Serialization.XmlElementAttribute("ManualFix")]
        public string ManualFix;

        [System.Xml.Serialization.XmlElementAttribute("Find")]
        public string Find;
    }
}
