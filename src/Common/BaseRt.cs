/*
 * Property-only classes describing call results and their payloads. Most result classes extend
 * BaseRt, which carries an integer Result and a FailedReason, and add a Data property whose class
 * wraps the actual record: a User, a TestPaper, an ItemAnswerList array, a CurrentTestDate or a
 * TestItemPackageCdn. HeartbeatRt and SaveOtherStorageRt declare their own result fields instead
 * of extending BaseRt. A second group holds answers kept locally and an OtherStorageContext that
 * bundles a User, a trimmed copy of a TestPaper and an answer list. NoKeepAlivesWebClient is a
 * WebClient whose HTTP requests are all created with keep-alive turned off.
 */
using System;
using System.Collections.Generic;

namespace SolveTra.Common
{
    /// <summary>
    /// 公共类
    /// </summary>
    public class BaseRt
    {
        /// <summary>
        /// 调用结果
        /// </summary>
        public int Result { get; set; }
        /// <summary>
        /// 失败原因
        /// </summary>
        public string FailedReason { get; set; }
    }

    /// <summary>
    /// Its payload wraps a User object, the same class GetStudentUserRt returns, so both results
    /// expose the same student fields.
    /// </summary>
    public class GetStudentNumberAcquireStudentNameRt: BaseRt
    {
        public StudentNameData Data { get; set; }
    }

    public class StudentNameData
    {
        public User User { get; set; }
    }

    #region 获取准考证号获取学生姓名

    public class GetStudentUserRt : BaseRt
    {
        public StudentUserData Data { get; set; }

    }

    public class StudentUserData
    {
        public string FirstLogin { get; set; }
        public User User { get; set; }
        public string Token { get; set; }
    }

    public class User
    {
        public string StudentName { get; set; }
        public string StudentNumber { get; set; }

        public string SeatOrder { get; set; }
        public string Room { get; set; }
    }
    #endregion

    #region 获取账号对应的试卷
    public class GetUserTestPaperRt : BaseRt
    {
        public UserTestPaperData Data { get; set; }
    }

    public class UserTestPaperData
    {
        public TestPaper TestPaper { get; set; }
    }

    public class TestPaper
    {
        /// <summary>
        /// PaperId is nullable and can stay null when no value is set, while the non-nullable
        /// TestId, ItemSetType and subjectiveType read as 0 in that case.
        /// </summary>
        public int? PaperId { get; set; }

        public int TestId { get; set; }
        public int ItemSetType { get; set; }
        public int subjectiveType { get; set; }

        public string PaperName { get; set; }  //试卷名
        public List<PaperItem> PaperItem { get; set; }
    }

    public class PaperItem
    {
        public int TestItemId { get; set; }
        public List<int> TestItemIds { get; set; }
        public string TestItemNo { get; set; }
        //为了兼容返回结果，避免没有。
        public string MergeTestItemNo{get;set;}
        public int OrderNo { get; set; }

        public int RandomOrderNo { get; set; }

        public string Options { get; set; }
        public int? Type { get; set; }
        public byte[] PdfByte { get; set; }
        public int RawFileStatus { get; set; }
        public string FilePath { get; set; }

        /// <summary>
        /// 是否特殊主观题
        /// </summary>
        public bool IsSpecialZhuguanti
        {
            // The comparison is ordinal and ignores case, so option text that differs from the
            // setting only in letter case still counts as special.
            get
            {

                // The setting is looked up on every read of the property. If the key is absent,
                // AppSettings yields null, and String.Equals treats two nulls as equal, so an item
                // whose Options is also null then reads as special.
                var txt = System.Configuration.ConfigurationManager.AppSettings["SpecialZhuguantiOptionTxt"];
                if (String.Equals(Options, txt, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                return false;

            }

        }

    }
    #endregion

    #region 获取考生答案数据
    public class GetUserItemAnswerRt : BaseRt
    {
        public UserItemAnswerData Data { get; set; }
    }

    public class UserItemAnswerData
    {
        public ItemAnswerList[] ItemAnswerList { get; set; }
    }

    public class ItemAnswerList
    {
        public int TestItemId { get; set; }
        public string ItemAnswer { get; set; }
        /// <summary>
        /// These defaults give a fresh instance an empty answer time and a time length of "0"
        /// rather than null, even when neither value is ever assigned.
        /// </summary>
        public string answerDatetime { get; set; } = "";
        public string answerTimeLength { get; set; }="0";
    }

    #endregion
    #region 获取考试时间相关的

    public class GetCurrentTestDateRt : BaseRt
    {
        public CurrentTestDateData Data { get; set; }
    }

    public class CurrentTestDateData
    {
        public CurrentTestDate CurrentTestDate { get; set; }
    }
    public class CurrentTestDate
    {
        public int? testId { get; set; }
        public DateTime StandardTime { get; set; }
        public DateTime DtTestStart { get; set; }
        public DateTime DtTestStop { get; set; }
        public DateTime DtDownloadItemStart { get; set; }
        public DateTime DtDownloadItemStop { get; set; }

        /// <summary>
        /// 学生模拟
        /// 0-非学生模拟
        /// 非0-学生模拟
        /// </summary>
        public int? studentSimulate { get; set; }

        public string wenjuanUrl { get; set; } = "";
        public string wenjuanPublickey { get; set; } = "";

        /// <summary>
        /// 学生端版本
        /// </summary>
        public string studentClientVersion { get; set; } = "";

        /// <summary>
        /// 二次存储的参数
        /// </summary>
        public string secondStorageParameter { get; set; } = "";
    }

    #endregion
    #region 获取题目压缩包下载地址
    public class GetTestItemFileZipInfoRt : BaseRt
    {
        public TestItemFileZipInfoData Data { get; set; }
    }

    public class TestItemFileZipInfoData
    {
        public TestItemPackageCdn TestItemPackageCdn { get; set; }
    }

    public class TestItemPackageCdn
    {
        public string FileNameWithPath { get; set; }
        public long FileSize { get; set; }
        public string FileMd5 { get; set; }
        public DateTime FileCreateDatetime { get; set; }
        public string DownloadUrl { get; set; }
        public DateTime ExpirationDatetime { get; set; }
    }
    #endregion
    #region 心跳
    /// <summary>
    /// Unlike the BaseRt-derived results, this class has no FailedReason, and its Data is a plain
    /// integer.
    /// </summary>
    public class HeartbeatRt
    {
        public int Result { get; set; }
        public int Data { get; set; }
    }
    #endregion

    #region 保存答案
    public class SaveUserItemAnswerRt : BaseRt
    {
        public string Data { get; set; }
    }
    #endregion

    #region 掉线时本地数据库结构

    public class TestIdAnswersInfo
    {
        public int itemId { get; set; }
        public string answer { get; set; }
        /// <summary>
        /// Mirrors ItemAnswerList under different property names, with the same empty-string and
        /// "0" defaults for the time fields.
        /// </summary>
        public string answer_datetime { get; set; } = "";
        public string answerTimeLength { get; set; } = "0";
    }

    public class AnswerControlTag
    {
        /// <summary>
        /// Here the time length is an integer, whereas both answer record classes keep it as a
        /// string.
        /// </summary>
        public int AnswerTimeLength { get; set; }
        public string AnswerDateTime { get; set; } = "";
    }

    /// <summary>
    /// 其他存储需批量保存的信息
    /// </summary>
    public class OtherStorageInfo
    {
        public string fileName { get; set; }
        public string context { get; set; }
    }

    /// <summary>
    /// 调用其他存储接口返回结果对象
    /// </summary>
    public class SaveOtherStorageRt
    {
       /// <summary>
       /// Separate from BaseRt, so code that handles BaseRt results cannot take this object.
       /// </summary>
       public int result { get; set; }
       public string failedReason{get;set;}
    }

    /// <summary>
    /// 保存到其他存储的上下文
    /// </summary>
    public class OtherStorageContext {
        public User StudentInfo { get; set; }
        public OtherStorageTestPaperInfo TestPaperInfo { get; set; }
        public List<TestIdAnswersInfo> AnswerList { get; set; }
    }

    /// <summary>
    /// 其他存储试卷对象
    /// </summary>
    public class OtherStorageTestPaperInfo
    {
        public int? PaperId { get; set; }

        public int TestId { get; set; }
        public int ItemSetType { get; set; }
        public int subjectiveType { get; set; }

        public string PaperName { get; set; }  //试卷名

        //移除了题目列表



        /// <summary>
        /// 生成其他存储的试卷对象
        /// </summary>
        /// <param name="TestPaperInfo">试卷对象</param>
        public OtherStorageTestPaperInfo(TestPaper TestPaperInfo)
        {
            // Copies only the five scalar fields. The new object holds no reference to the
            // source's PaperItem entries or their PdfByte contents, and a null argument throws at
            // this first access.
            this.PaperId = TestPaperInfo.PaperId;
            this.TestId = TestPaperInfo.TestId;
            this.ItemSetType = TestPaperInfo.ItemSetType;
            this.subjectiveType = TestPaperInfo.subjectiveType;
            this.PaperName = TestPaperInfo.PaperName;
        }


    }
    #endregion

    /// <summary>
    /// 兼容新操作系统
    /// 不使用长连接
    /// 多次发起请求会造成连接数上限
    /// 继承后重写GetWebRequest
    /// </summary>
    public class NoKeepAlivesWebClient : System.Net.WebClient
    {
        protected override System.Net.WebRequest GetWebRequest(Uri address)
        {
            // Every request a WebClient method issues is created through this override, so all
            // downloads and uploads made with this client get the setting.
            var request = base.GetWebRequest(address);
            // Only HttpWebRequest exposes KeepAlive; requests for other schemes are returned
            // unchanged.
            if (request is System.Net.HttpWebRequest)
            {
                ((System.Net.HttpWebRequest)request).KeepAlive = false;
            }

            return request;
        }

    }

}
