/*
 * Derives from the utility library's ReadTableField so its helpers can be reached under this
 * namespace; the constructor is protected.
 */
namespace ObneBex.SYS.DAL
{
    public abstract class ReadTableField:Obrobex.DBUtility.ReadTableField
    {
        protected ReadTableField()
        {
        }
    }
}
