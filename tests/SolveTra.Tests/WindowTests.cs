/*
 * Drives the answer window FormMain_2 after Harness.StartExam has signed a student in and loaded
 * the paper. The tests cover the header, the QR code, the status labels and one answer control per
 * item, the merging of items without their own PDF, single and multiple answers, the scheduled and
 * immediate submits, restoring saved answers after a restart, scrolling on click and the UCOnlyPDF
 * layout. A status label is red while its item is unanswered, green for a subjective item and blue
 * once answered.
 */
using ExamServer;
using SolveTra.Common;
using SolveTra.Usercontrol;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SolveTra.Tests
{
    /// <summary>
    /// The answer window: showing the paper, answering, saving and restoring answers.
    /// </summary>
    public class WindowTests : IDisposable
    {
        static readonly Color Red = ColorTranslator.FromHtml("#EF5955");
        static readonly Color Green = ColorTranslator.FromHtml("#219b5d");
        static readonly Color Blue = ColorTranslator.FromHtml("#3C85FF");
        readonly Server server = Harness.StartServer();

        /// <summary>
        /// Pushes the first scheduled submit out to 1000 s and sets a 30 s cycle, so no submit
        /// fires during a test unless that test lowers these values.
        /// </summary>
        public WindowTests()
        {
            AppConfig.FirstSubmitSeconds = 1000;
            AppConfig.Seconds1 = 30;
        }

        public void Dispose() => Harness.CloseAll(server);

        /// <summary>
        /// Each item's status label is named lbStatus followed by its TestItemId.
        /// </summary>
        static Label Status(FormMain_2 form, int id) => Harness.Find<Label>(form, "lbStatus" + id);
        static string Count(FormMain_2 form) => Harness.Find<Label>(form, "lbAnsweredCount").Text;
        static Panel MainPanel(FormMain_2 form) => Harness.Find<Panel>(form, "panelMain");
        static List<UCSingle> Singles(FormMain_2 form) => MainPanel(form).Controls.OfType<UCSingle>().ToList();
        static List<UCMultiple> Multiples(FormMain_2 form) => MainPanel(form).Controls.OfType<UCMultiple>().ToList();
        /// <summary>
        /// The special subjective single hides its radio buttons, and items without a PDF are shown
        /// under their head, so only this kind of control can be clicked.
        /// </summary>
        static UCSingle AnswerableSingle(FormMain_2 form) => Singles(form).First(s => s.IsShowPDF && !s.IsSpecialZhuguanti);
        /// <summary>
        /// Raises OnClick on the option whose text is the letter. For a RadioButton this checks it,
        /// and for a CheckBox it toggles it, as a user click would.
        /// </summary>
        static void Click(Control control, string option) => Harness.Raise(control.Controls.OfType<ButtonBase>().Single(b => b.Text == option), "OnClick");

        [Fact]
        public void TheWindowShowsStudentPaperQrCodeStatusLabelsAndOneControlPerItem()
        {
            FormMain_2 form = Harness.StartExam("20260001");
            Assert.Equal("语文", Harness.Find<Label>(form, "lbSubject").Text);
            Assert.Equal("张三", Harness.Find<Label>(form, "lbStudentName").Text);
            Assert.Equal("20260001", Harness.Find<Label>(form, "lbStudentNumber").Text);
            Assert.Equal("第一测试点", Harness.Find<Label>(form, "lbKC").Text);
            Assert.Equal("01", Harness.Find<Label>(form, "lbZWH").Text);
            var qr = (Bitmap)Harness.Find<PictureBox>(form, "pictureBox1").Image;
            // The QR code encodes the name and the number joined by '#'.
            Assert.Equal("张三#20260001", new ZXing.BarcodeReader().Decode(qr).Text);
            // The 60-minute exam has just started, so the countdown soon reads fifty-something
            // minutes.
            Assert.True(Harness.Pump(() => Harness.Find<Label>(form, "lbdjs").Text.StartsWith("00:5")));

            List<PaperItem> items = AppConfig.Keguanti;
            // One navigation entry per item in OrderNo order, then an entry numbered 8 for the
            // subjective part.
            Assert.Equal(items.Select(p => p.OrderNo.ToString()).Concat(new[] { "8" }), Harness.Find<FlowLayoutPanel>(form, "flowLayoutPanel1").Controls.Cast<Control>().Select(c => c.Text));
            Assert.All(items, p => Assert.Equal(p.Options == "主观题" ? Green : Red, Status(form, p.TestItemId).BackColor));
            // Type 120011 gets a UCSingle and every other type a UCMultiple, each kept in item
            // order.
            Assert.Equal(items.Where(p => p.Type == 120011).Select(p => p.TestItemId), Singles(form).Select(s => s.Id));
            Assert.Equal(items.Where(p => p.Type != 120011).Select(p => p.TestItemId), Multiples(form).Select(s => s.Id));
            Assert.All(Singles(form), s => Assert.Equal(s.IsShowPDF, s.Controls.OfType<Spire.PdfViewer.Forms.PdfViewer>().Any()));
            Assert.All(Multiples(form), s => Assert.Equal(s.IsShowPDF, s.Controls.OfType<Spire.PdfViewer.Forms.PdfViewer>().Any()));

            UCSingle special = Singles(form).Single(s => s.IsSpecialZhuguanti);
            // The single-choice item marked as subjective only points to answer sheet 1, so
            // nothing is answered in the window.
            Assert.EndsWith(" 主观题：(请在答题卡1上作答)", special.Controls.OfType<Label>().First().Text);
            Assert.All(special.Controls.OfType<RadioButton>(), r => Assert.False(r.Visible));
            UCSubjective subjective = MainPanel(form).Controls.OfType<UCSubjective>().Single();
            Assert.Equal("8. 主观题：(请在答题卡2上作答)", subjective.Controls.OfType<Label>().Single().Text);
            // The subjective viewer is sized exactly to the summed PDF pages, so it shows all
            // pages without its own scroll.
            Assert.Equal(PDFHelper.GetPDFSize(AppConfig.Zhuguanti), subjective.Controls.OfType<Spire.PdfViewer.Forms.PdfViewer>().Single().Size);
        }

        [Fact]
        public void MergeTestItemNoGroupsItemsWithoutTheirOwnPdfUnderTheirHead()
        {
            // Statuses 1,0,0,1,1,0 for ids 100 to 105. An item with its own PDF heads a group that
            // takes in the items without one that follow it.
            var items = new[] { 1, 0, 0, 1, 1, 0 }.Select((status, i) => new PaperItem { TestItemId = 100 + i, TestItemNo = (i + 1).ToString(), RawFileStatus = status }).ToList();
            // Invoked on an uninitialized form, so no constructor or control setup runs, and the
            // merge must work from the list alone.
            typeof(FormMain_2).GetMethod("MergeTestItemNo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(FormMain_2)), new object[] { items });
            Assert.Equal("1,2,3", items[0].MergeTestItemNo);
            // The ids taken in come first, with the head's own id last.
            Assert.Equal(new[] { 101, 102, 100 }, items[0].TestItemIds);
            // Item 103 is followed by another head, so it merges nothing and stays null.
            Assert.Null(items[3].MergeTestItemNo);
            Assert.Equal("5,6", items[4].MergeTestItemNo);
            Assert.Equal(new[] { 105, 104 }, items[4].TestItemIds);
        }

        [Fact]
        public void AnsweringASingleChoiceItemColoursItsLabelCountsItAndKeepsTheTimeSpent()
        {
            FormMain_2 form = Harness.StartExam("20260001");
            UCSingle single = AnswerableSingle(form);
            // Waiting over a second makes the recorded time length at least 1.
            Harness.Wait(1.1);
            Click(single, "B");
            Assert.Equal(Blue, Status(form, single.Id).BackColor);
            Assert.Equal("1", Count(form));
            Assert.Equal(1, Harness.Find<ProgressBar>(form, "ucProgressBar1").Value);
            TestIdAnswersInfo first = single.GetAnswer();
            Assert.Equal(single.Id, first.itemId);
            Assert.Equal("B", first.answer);
            Assert.InRange((AppConfig.GetNowServerTime() - DateTime.Parse(first.answer_datetime)).TotalSeconds, -1, 3);
            // The time length counts whole seconds spent on the item before answering.
            Assert.InRange(int.Parse(first.answerTimeLength), 1, 3);

            Harness.Wait(1.1);
            Click(single, "C");
            Assert.Equal("C", single.GetAnswer().answer);
            // Changing the answer adds the further wait to the earlier length instead of starting
            // again, and the count stays at 1 for the same item.
            Assert.InRange(int.Parse(single.GetAnswer().answerTimeLength), int.Parse(first.answerTimeLength) + 1, 6);
            Assert.Equal("1", Count(form));
        }

        [Fact]
        public void AMultipleChoiceAnswerJoinsLettersInBoxOrderAndUncheckingAllUnanswersIt()
        {
            FormMain_2 form = Harness.StartExam("20260001");
            UCMultiple multiple = Multiples(form).First(m => m.IsShowPDF);
            Click(multiple, "C");
            Click(multiple, "A");
            // Clicking C and then A gives "AC": the letters follow box order, not click order.
            Assert.Equal("AC", multiple.GetAnswer().answer);
            Assert.Equal(Blue, Status(form, multiple.Id).BackColor);
            Assert.Equal("1", Count(form));

            Click(multiple, "A");
            Click(multiple, "C");
            // Unchecking every box makes the item unanswered again, so its label turns red and the
            // count drops to 0.
            Assert.False(multiple.IsAnswered);
            Assert.Equal(Red, Status(form, multiple.Id).BackColor);
            Assert.Equal("0", Count(form));
        }

        [Fact]
        public void ScheduledSubmitSendsOnlyChangedAnswersAndResendsAfterAFailure()
        {
            // The first submit runs after 1 s and then every 2 s.
            AppConfig.FirstSubmitSeconds = 1;
            AppConfig.Seconds1 = 2;
            FormMain_2 form = Harness.StartExam("20260001");
            UCSingle single = AnswerableSingle(form);
            Click(single, "A");
            Assert.True(Harness.Pump(() => Harness.Saved(single.Id)?.ItemAnswer == "A", 10));
            // A successful submit clears the item's changed flag.
            Assert.False(single.IsChangeAfterSubmit);

            // a value the window did not send stays: only changed answers are submitted
            BL.SubmitAnswer("[{\"itemId\":" + single.Id + ",\"answer\":\"D\"}]");
            UCMultiple multiple = Multiples(form).First();
            string url = AppConfig.ServerUrl;
            // Nothing listens on a free port, so the submit throws, the error count rises and the
            // multiple keeps its changed flag.
            AppConfig.ServerUrl = "http://127.0.0.1:" + Harness.FreePort();
            Click(multiple, "B");
            Assert.True(Harness.Pump(() => Harness.Field<int>(form, "submitErrTimes") > 0, 10));
            Assert.True(Harness.Pump(() => multiple.IsChangeAfterSubmit, 5));

            // a reply reporting failure saved nothing either, so the flag is put back
            int refused = 0;
            // Only the save call gets a failure reply, and each one is counted; after at least the
            // retry number of refusals, the flag must still be set.
            using (var refusing = new CountingServer(path =>
            {
                if (!path.EndsWith("SaveUserItemAnswer"))
                {
                    return null;
                }
                Interlocked.Increment(ref refused);
                return "{\"Result\":1,\"FailedReason\":\"no\"}";
            }))
            {
                AppConfig.ServerUrl = refusing.Url.TrimEnd('/');
                Assert.True(Harness.Pump(() => refused >= AppConfig.ServerErrorRetryTimes && multiple.IsChangeAfterSubmit, 10));
            }

            // With the server back, the next cycle sends B. The single was unchanged since its
            // last submit, so the D sent directly stays.
            AppConfig.ServerUrl = url;
            Assert.True(Harness.Pump(() => Harness.Saved(multiple.Id)?.ItemAnswer == "B", 10));
            Assert.Equal("D", Harness.Saved(single.Id).ItemAnswer);
        }

        [Fact]
        public void InTheLastPhaseEachAnswerIsSentAsItIsMade()
        {
            FormMain_2 form = Harness.StartExam("20260001");
            // A stop only 20 s away moves the window into its last phase, which ends the cycled
            // submit.
            AppConfig.TestStop = AppConfig.GetNowServerTime().AddSeconds(20);
            Assert.True(Harness.Pump(() => !Harness.Field<bool>(form, "isCycleSubmit"), 5));
            UCSingle single = AnswerableSingle(form);
            Click(single, "C");
            // Five seconds is far shorter than either submit interval, so only an immediate send
            // explains the save.
            Assert.True(Harness.Pump(() => Harness.Saved(single.Id)?.ItemAnswer == "C", 5));
        }

        [Fact]
        public void AfterARestartTheSavedAnswersAreCheckedAgainWithTheirTimes()
        {
            FormMain_2 form = Harness.StartExam("20260002");
            UCSingle single = AnswerableSingle(form);
            UCMultiple multiple = Multiples(form).First();
            int other = Multiples(form).Last().Id;
            // Seeds the server with saved answers: B with a time and length 42, AD with length 7,
            // and an empty answer for another multiple.
            BL.SubmitAnswer("[{\"itemId\":" + single.Id + ",\"answer\":\"B\",\"answer_datetime\":\"2026-12-14 09:00:00\",\"answerTimeLength\":\"42\"}," +
                "{\"itemId\":" + multiple.Id + ",\"answer\":\"AD\",\"answerTimeLength\":\"7\"},{\"itemId\":" + other + ",\"answer\":\"\"}]");
            Harness.CloseForms();

            // The earlier session is still live, so the second sign-in must be forced.
            form = Harness.StartExam("20260002", forced: true);
            // The restarted window has new controls, so they are found again by id.
            single = Singles(form).Single(s => s.Id == single.Id);
            multiple = Multiples(form).Single(m => m.Id == multiple.Id);
            Assert.True(single.Controls.OfType<RadioButton>().Single(r => r.Text == "B").Checked);
            Assert.Equal(new[] { "A", "D" }, multiple.Controls.OfType<CheckBox>().Where(c => c.Checked).Select(c => c.Text));
            // The restored time and length sit in the control's tag, so further answering
            // continues from them.
            Assert.Equal("2026-12-14 09:00:00", ((AnswerControlTag)single.Tag).AnswerDateTime);
            Assert.Equal(42, ((AnswerControlTag)single.Tag).AnswerTimeLength);
            Assert.Equal(7, ((AnswerControlTag)multiple.Tag).AnswerTimeLength);
            Assert.Equal(Blue, Status(form, single.Id).BackColor);
            Assert.Equal(Blue, Status(form, multiple.Id).BackColor);
            // The empty answer is not counted, which leaves two answered items.
            Assert.Equal("2", Count(form));
            Assert.Equal(2, Harness.Find<ProgressBar>(form, "ucProgressBar1").Value);
        }

        [Fact]
        public void ClickingAStatusLabelScrollsToTheControlShowingItsPdf()
        {
            FormMain_2 form = Harness.StartExam("20260001");
            Panel main = MainPanel(form);
            // The last item without its own PDF is shown inside its head control, the one whose
            // Ids contain it.
            PaperItem merged = AppConfig.Keguanti.Last(p => p.RawFileStatus == 0);
            Control head = main.Controls.Cast<Control>().Single(c => (c as UCSingle)?.Ids?.Contains(merged.TestItemId) == true || (c as UCMultiple)?.Ids?.Contains(merged.TestItemId) == true);
            Assert.True(head.Top > 0);
            Harness.Raise(Status(form, merged.TestItemId), "OnClick");
            // The head is either scrolled to the top or, when it sits near the end, the panel is
            // at the largest value its scroll bar can take.
            Assert.True(head.Top <= 0 || main.VerticalScroll.Value == main.VerticalScroll.Maximum - main.ClientSize.Height + 1, "head at " + head.Top);

            UCSubjective subjective = main.Controls.OfType<UCSubjective>().Single();
            Harness.Raise(Harness.Find<Label>(form, "lbZhuguanti"), "OnClick");
            // Clicking the subjective label brings its control into the visible client area.
            Assert.InRange(subjective.Top, 0, main.ClientSize.Height - 1);
        }

        [Fact]
        public void UCOnlyPdfShowsTheMergedNumbersAndTheSpecialSubjectiveTitle()
        {
            byte[] pdf = System.IO.File.ReadAllBytes(System.IO.Path.Combine(Harness.Dir, "data", "pdf", "item_101.pdf"));
            var form = new Form();
            // With MergeTestItemNo set, the label shows the merged numbers in place of the item
            // number.
            var merged = new UCOnlyPDF(new PaperItem { TestItemNo = "1", MergeTestItemNo = "1,2", PdfByte = pdf });
            // An item whose Options marks it subjective gets the answer sheet 1 note after its
            // number.
            var special = new UCOnlyPDF(new PaperItem { TestItemNo = "5", Options = "主观题", PdfByte = pdf });
            var line = new UCSplitLine_H(300);
            form.Controls.AddRange(new Control[] { merged, special, line });
            form.Show();
            Assert.Equal("1,2", merged.Controls.OfType<Label>().Single().Text);
            Assert.Equal("5 主观题：(请在答题卡1上作答)", special.Controls.OfType<Label>().Single().Text);
            // The control is 60 px wider than the PDF pages.
            Assert.Equal(PDFHelper.GetPDFSize(pdf).Width + 60, merged.Width);
            // The split line takes the width it is given and a fixed height of 15.
            Assert.Equal(new Size(300, 15), line.Size);
            Assert.Equal(ColorTranslator.FromHtml("#E7F0FF"), line.BackColor);
            Assert.False(line.TabStop);
        }
    }
}
