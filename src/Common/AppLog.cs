/*
 * Sends log messages to the log4net logger named "LogInfo" through two static wrappers. Info
 * writes only while SaveLogInfoSwitch is true, and Error always writes. Both swallow any exception
 * from logging, so a logging failure never reaches the caller.
 */
namespace SolveTra.Common
{
    /// <summary>
    /// 日志记录类
    /// </summary>
    public class AppLog
    {
       
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private AppLog()
        {

        }

        /// <summary>
        /// log4net
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("LogInfo");


        /// <summary>
        /// Shared process-wide; any code can turn informational logging off at run time.
        /// </summary>
        public static bool SaveLogInfoSwitch = true;
        /// <summary>
        /// 保存日志
        /// </summary>
        /// <param name="info">日志内容</param>
        public static void Info(string info)
        {
            try
            {
                if (SaveLogInfoSwitch)
                {
                    log.Info(info);
                }
            }
            catch
            {
                //空实现忽略记录日志
            }
        }


        /// <summary>
        /// 保存日志
        /// </summary>
        /// <param name="info">日志内容</param>
        public static void Error(string info)
        {
            try
            {
                log.Error(info);
            }
            catch
            {
                //空实现忽略记录日志
            }
        }
    }
}
