/*
 * Plain holder for a signed-in user: public fields, no behaviour.
 */
namespace FT.TradingBL
{
    public class User
    {
        public string UserId;
        public string UserName;
        public bool IsLogonSuccess;
    }
}
