using System.Web.UI;

/// <summary>
/// Base class of the application's user controls, which live in ~/UserControls/.
/// </summary>
public class BaseUC : UserControl
{
    /// <summary>
    /// The images folder as a user control sees it.
    /// </summary>
    public string IMAGESFolder
    {
        get
        {
            return "../images/";
        }
    }
}
