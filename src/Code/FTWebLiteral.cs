/*
 * Adds no members of its own, so it renders exactly as a Literal.
 */
using System.Web.UI.WebControls;

namespace FTWebControl
{
    public class FTWebLiteral : Literal
    {
    }
}
