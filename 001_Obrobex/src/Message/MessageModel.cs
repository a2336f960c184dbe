namespace Obrobex.Message
{
    /// <summary>
    /// 推送消息（微信消息）
    /// </summary>
    public class MessageModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 发送的系统（产品编号）
        /// </summary>
        public string SysName { get; set; }
        /// <summary>
        /// 接收人
        /// </summary>
        public string Receiver { get; set; }
    }
}
