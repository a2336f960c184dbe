/*
 * Carries the line ID and the kind of sync operation for a sync request, both set by the only
 * constructor.
 */
namespace ObneBex.SYS.BLL.YouZan
{
    /// <summary>
    /// 同步参数
    /// </summary>
    public class CogradientParam
    {
        public string lineID = "0";

        public CogradientType cogradientType = CogradientType.save;

        public CogradientParam(string lineID, CogradientType cogradientType)
        {
            this.lineID = lineID;
            this.cogradientType = cogradientType;
        }
    }
}
