/*
 * Pairs a panel variable id with its assigned LVar name; ToString gives "id -> name", with an
 * empty name when none is set.
 */
namespace TormeLia.SaitekPanels
{
    public class SaitekVariable
    {
        public SAITEK_VARIABLES varId;
        public string lVar;

        public SaitekVariable()
        {
        }

        public SaitekVariable(SAITEK_VARIABLES varId)
        {
            this.varId = varId;
        }

        public override string ToString()
        {
            return varId.ToString() + " -> " + (lVar != null ? lVar : "");
        }
    }
}
