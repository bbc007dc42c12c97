/*
 * Shows one segment flagged by the grammar check in an editable view and highlights its errors one
 * at a time. The user can step through the errors, read their descriptions, apply a checker fix or
 * edit the text by hand. The constructor keeps a clone of the flagged segment, loads another clone
 * into the editor and calls InitShowGrammarError, which rechecks the editor text and shows error
 * number one. A fix, a manual edit and a reset each end in that same recheck, so the error list
 * follows the text in the editor. The host reads the result through EditedSegment and
 * HasSegmentChanged and learns of edits through SegmentChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BrightIdeasSoftware;

using DiffMatchPatch;

using Sdl.DesktopEditor.BasicControls.Extended;
using Sdl.FileTypeSupport.Framework.BilingualApi;
using Sdl.FileTypeSupport.Framework.IntegrationApi;
using Sdl.FileTypeSupport.Framework.NativeApi;
using Sdl.Verification.Api;

using EvnoRo.Controls.Extended;
using EvnoRo.GrammarChecking.Api;
using EvnoRo.SDLStudio.Extended;

namespace Sdl.MSGrammarChecker.Extended.MessageUI
{
    /// <summary>
    /// Gives the host no suggestion of its own; the corrected text reaches the host only through
    /// the edited segment and the change flag.
    /// </summary>
    public class MsGrammarCheckerMessage : UserControl, ISuggestionProvider, ISegmentChangedAware
    {
        #region Private Property

        /// <summary>
        /// Кэш для исходного сегмента
        /// </summary>
        private readonly BasicSegmentEditControlWithHighlighting _originalSegment = new BasicSegmentEditControlWithHighlighting();

        /// <summary>
        /// Массив ошибок
        /// </summary>
        private List<clsGrammarError> m_Errors;

        /// <summary>
        /// Грамматический чекер
        /// </summary>
        private IGrammarChecker m_Checker;

        /// <summary>
        /// Номер текущей ошибки для просмотра
        /// </summary>
        private int m_SelNumError;

        /// <summary>
        /// True once the editor text differs from what UpdateTargetSegment last loaded;
        /// UpdateTargetSegment clears it again.
        /// </summary>
        private bool m_IsChange;
        /// <summary>
        /// Where the checked segment sits in the document; the target paragraph and segment ids are
        /// read from it.
        /// </summary>
        private IMessageLocation m_FromLocation;
        /// <summary>
        /// Untouched copy of the segment as it came in, kept so ResetSegment can restore it any
        /// number of times.
        /// </summary>
        private ISegment m_originalSegment;
        #endregion
        // данные для режима TagProtection
        private SideBySideDocumentEditingViewWrapper m_SSDocEdit;
        /// <summary>
        /// Tag protection value found before SaveEnableTagProtection turned it off, put back by
        /// RestoreEnableTagProtection.
        /// </summary>
        private bool m_EnableTagProtection;

        #region Controls
        private Panel panel_Original;
        private Label label1;
        private Label label2;
        private Button btnPrev;
        private Button btnNext;
        private Label lblCountError;
        private Button btnApply;
        private StListViewOneCol tb_ErrorDetails;
        private OLVColumn Description;
        private Button btnAbout;
        private IContainer components = null;
        #endregion

        /// <summary>Конструктор класса - отображения</summary>
        /// <param name="messageEventArgs">Сообщение при однократном запуске задачи по проверки грамматики</param>
        /// <param name="originalSegment">Проверяемый сегмент</param>
        /// <param name="pISOCode">Код языка</param>
        public MsGrammarCheckerMessage(MessageEventArgs messageEventArgs, ISegment originalSegment, string pISOCode)
        {
            // The controls must exist before the panel and editor below are used.
            InitializeComponent();

            // Получаем ссылку на класс грамматического чекера
            m_Checker = MSGrammarCheckerMain.GrammarCheckerManager.GetChecker(pISOCode);

            // Информация о сегменте с ошибкой
            m_FromLocation = messageEventArgs.FromLocation;
            // Cloned so that edits in the editor cannot reach the caller's segment or this stored
            // copy.
            m_originalSegment = originalSegment.Clone() as ISegment;

            // Отображаем сегменты с учетом тегов
            panel_Original.Controls.Add(_originalSegment);
            _originalSegment.Dock = DockStyle.Fill;

            // Loads the editor with a further clone and hooks up the change handler; only after
            // this can the editor text be checked.
            UpdateTargetSegment(m_originalSegment);

            // Отображаем и выделяем ошибки в сегменте
            InitShowGrammarError();
        }

        #region ISuggestionProvider Members

        /// <summary>
        /// Returns no suggestion, so any change is offered only as the edited segment.
        /// </summary>
        public Suggestion GetSuggestion()
        {
            return null;
        }

        public bool HasSuggestion()
        {
            return false;
        }
        #endregion

        public ISegment EditedSegment
        {
            // Returns whatever the editor holds now, including fixes and manual edits.
            get { return _originalSegment.GetDocumentSegment(); }
        }

        public bool HasSegmentChanged
        {
            get { return m_IsChange; }
        }

        public ParagraphUnitId? TargetParagraphId
        {
            get { return m_FromLocation.ParagrahUnitId; }
        }

        public SegmentId? TargetSegmentId
        {
            get { return m_FromLocation.SegmentId; }
        }

        #region Event

        public event EventHandler<EventArgs> SegmentChanged;
        public event EventHandler SuggestionChanged;

        #endregion

        #region private event
        /// <summary>
        /// Marks the segment as changed and tells any listener, with null event arguments.
        /// </summary>
        private void SendBase_OnChange()
        {
            m_IsChange = true;

            if (SegmentChanged != null)
                SegmentChanged(this, null);
        }

        /// <summary>
        /// Raised by the editor when the user types in it; the text is rechecked and the view jumps
        /// back to the first error.
        /// </summary>
        public void originalSegment_IsChange(object sender, EventArgs e)
        {
            SendBase_OnChange();

            // Отображаем и выделяем ошибки в сегменте
            InitShowGrammarError();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (ParentForm != null)
            {
                // Subscribes once the control has a form, so tag protection is restored when that
                // form closes or hides.
                ParentForm.FormClosing += OnHide; // ставим в очередь событие на закрытие-скрытие нашего окна
            }
        }

        private void OnHide(object sender, FormClosingEventArgs e)
        {
            // переходим в нормальный режим
            RestoreEnableTagProtection();
        }
        #endregion

        #region int1
        /// <summary>Повторная проверка сегмента</summary>
        private void RecheckSegment()
        {
            // Получение измененного сегмента
            SegmentVisitor segTarget = new SegmentVisitor(_originalSegment.GetDocumentSegment()); // Обработка сегмента

            // Получаем список ошибок для замены
            m_Errors = m_Checker.CheckSentence(segTarget.Text.ToString());
        }


        /// <summary>Сброс сегмента к исходному</summary>
        public void ResetSegment()
        {
            // The stored copy is cloned again inside UpdateTargetSegment, so it stays unchanged
            // for later resets; no SegmentChanged is raised here.
            UpdateTargetSegment(m_originalSegment);

            // Отображаем и выделяем ошибки в сегменте
            InitShowGrammarError();
        }

        /// <summary>Показ подробностей об ошибке</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAbout_Click(object sender, EventArgs e)
        {
            // Sends the checker the current editor text together with the error shown now;
            // m_SelNumError counts from 1, hence the minus one.
            if (m_Checker != null)
            {
                // Получение измененного сегмента
                SegmentVisitor segTarget = new SegmentVisitor(_originalSegment.GetDocumentSegment().Clone() as ISegment); // Обработка сегмента
                string sTarget = segTarget.Text.ToString();
                // The text is taken from a clone, so the checker cannot change the segment in the
                // editor.
                m_Checker.ShowAboutError(sTarget, m_Errors[m_SelNumError - 1]);
            }
        }

        /// <summary>Исправление текущей ошибки</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Получение измененного сегмента
            ISegment segmentTarget = _originalSegment.GetDocumentSegment().Clone() as ISegment;
            // The visitor splits the cloned segment into its plain text and the text ranges
            // between tags; the edits below go into those ranges, and the clone is then loaded
            // into the editor.
            SegmentVisitor segTarget = new SegmentVisitor(segmentTarget); // Обработка сегмента
            string sTarget = segTarget.Text.ToString();

            // Получаем способ обработки в описании ошибки для пользователя
            clsErrorDescription pDescribeType = tb_ErrorDetails.SelectedItem.RowObject as clsErrorDescription;

            // Исправляем ошибку
            string newText = m_Checker.FixError(sTarget, m_Errors[m_SelNumError - 1], pDescribeType);

            // Проверяем что фраза действительно изменилась
            if (sTarget != newText)
            {
                // Новый текст может быть null, так как ошибка может заключаться в том, что в сообщении приводится рекомендация по исправлению.
                // Пользователю необходимо ставить курсор на ошибку и вносить корректировку без использования исправления от МС Word.
                if (newText != null)
                {
                    // Разбивка строки преобразований на элементы оредактирования структуры
                    diff_match_patch dmp = new diff_match_patch();
                    // Diffs the old plain text against the fixed text, giving a run of equal,
                    // delete and insert pieces that are replayed on the text ranges so that tags
                    // stay in place.
                    List<Diff> diff = dmp.diff_main(sTarget, newText, false);

                    // itag is the index of the current text range and pos is the offset inside it,
                    // both moved along as the diff pieces are replayed.
                    int itag = 0;
                    int pos = 0;

                    // Отображение диффирующихся частей и пометка их
                    IList<IText> texts = segTarget.TextRanges;
                    int count = texts.Count;
                    // Replay starts at the start of the first text range.
                    IText text = texts[0];

                    foreach (Diff d in diff)
                    {
                        // размер редактируемого сообщения
                        int len = d.text.Length;

                        // Every piece is applied at (itag, pos); equal pieces move the cursor,
                        // deletes remove text after it and inserts add text there.
                        switch (d.operation)
                        {
                            // На удаление
                            case Operation.DELETE:
                                // Полное содержание
                                string sAllText = text.Properties.Text;

                                // Проверка выхода участка удаления за рамки одного текста 
                                if (pos + len > text.Properties.Text.Length)
                                {
                                    // The delete runs past this range: the tail from pos is cut
                                    // here, and len keeps only what is left for the ranges after
                                    // it. Example: range "abc" with pos 2 and a delete of 3 leaves
                                    // "ab" and 2 characters to delete, so a next range "defg"
                                    // becomes "fg".
                                    len -= sAllText.Length - pos;
                                    text.Properties.Text = sAllText.Substring(0, pos);
                                    itag++;
                                    pos = 0;

                                    // Перебор участков
                                    while (itag < texts.Count)
                                    {
                                        // след. блок фразы
                                        text = texts[itag];

                                        // Проверка того, что удаляемый текст может быть в другом сегменте
                                        if (len >= text.Properties.Text.Length)
                                        {
                                            // удаляем сегмент
                                            len -= text.Properties.Text.Length;
                                            // если мы не вышли за конец удаляемого, делаем пустой сегмент
                                            text.Properties.Text = string.Empty;

                                            // Тестирум выход за пределы удаляемого участка, или продолжение удаления
                                            // на следующем участке
                                            if (len == 0)
                                                break; // удаление закончено

                                            // Необходимо продолжить удаление на блоке мы его закончили
                                            // Переходим на следущий блок
                                            itag++;
                                        }
                                        else
                                        {
                                            //  Удаление с начала текущего блока
                                            sAllText = text.Properties.Text;
                                            // What remains to delete is shorter than this range,
                                            // so only its first len characters go and pos stays 0.
                                            text.Properties.Text = sAllText.Substring(len);
                                            break; // данный блок удаляется до конца
                                        }
                                    }
                                }
                                else
                                {
                                    // Удаление без выхода за пределы
                                    text.Properties.Text = sAllText.Substring(0, pos) + sAllText.Substring(pos + len);
                                }
                                // After a delete pos does not move, since the text after it has
                                // slid back to pos.
                                break;

                            // На вставку
                            case Operation.INSERT:
                                // Полное содержание блока
                                sAllText = text.Properties.Text;

                                // Вставка строки без учета тегов
                                text.Properties.Text = sAllText.Substring(0, pos) + d.text + sAllText.Substring(pos);
                                // The inserted text goes into the current range only, even at a
                                // range border, and pos moves past it so the next piece follows
                                // it.
                                pos += len;
                                break;

                            // Без изменения - переход на начало следующего изменяемого участка
                            default:
                                // Перебор блоков фразы
                                while (itag < texts.Count)
                                {
                                    // An equal piece moves the cursor forward by len, moving into
                                    // later ranges when needed.
                                    text = texts[itag];

                                    // Проверка выхода блока за рамки сегмента, включая пробелы
                                    if (pos + len <= text.Properties.Text.Length)
                                    {
                                        // выходим за пределы блока - выравниваемся в блоке
                                        pos += len;
                                        // The piece ends inside or at the end of this range.
                                        // Example: ranges "Hello " and "world" with pos 0 and len
                                        // 8 move on to the second range with len 2, and end at pos
                                        // 2 there.
                                        break;
                                    }
                                    else
                                    {
                                        // двигаем участок с выравниванием в новых блоках
                                        len += pos;
                                        // Counts len from the start of the range, then subtracts
                                        // the whole range so len keeps only the part that falls in
                                        // later ranges.
                                        pos = 0;
                                        len -= text.Properties.Text.Length;
                                        itag++;
                                    }
                                }
                                break;
                        }
                    }

                    // Обновление отображения по изменениям
                    UpdateTargetSegment(segmentTarget);

                    // Отображаем и выделяем ошибки в сегменте
                    InitShowGrammarError();

                    // Сообщаем об изменении сегмента
                    SendBase_OnChange();
                }
            }
        }

        /// <summary>Переход на следующее слово с ошибкой</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // The Next button is enabled only below the last error, so the number stays in range.
            m_SelNumError++;
            ShowError(m_SelNumError);
        }

        /// <summary>Переход на предыдущее слово с ошибкой</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            // The Prev button is enabled only above error 1, so the number never drops to 0.
            m_SelNumError--;
            ShowError(m_SelNumError);
        }

        /// <summary>Отображаем ошибку</summary>
        /// <param name="pErrorNum">Номер ошибки в сегменте</param>
        private void ShowError(int pErrorNum)
        {
            // Удаляем имеющиеся описания
            tb_ErrorDetails.ClearObjects();

            // Проверяем что есть что отображать
            if ((m_Errors == null) || (m_Errors.Count < pErrorNum))
            {
                // No error at that number, or no list at all: marks are cleared, the navigation
                // and action buttons are hidden and a single "no more errors" row is shown.
                _originalSegment.ClearTextMark();
                _originalSegment.Update();

                lblCountError.Text = "";
                btnApply.Visible = false;
                btnPrev.Visible = false;
                btnNext.Visible = false;
                btnAbout.Visible = false;

                tb_ErrorDetails.AddObject(new clsErrorDescription(PluginResources.No_more_errors, false));
            }
            else
            {
                // Error numbers start at 1, while the list starts at 0.
                clsGrammarError pError = m_Errors[pErrorNum - 1];

                // Выделяем слово в сегменте
                _originalSegment.ClearTextMark();
                // Location.End minus one is passed as the last position, so a location with Start
                // 4 and End 9 is marked from 4 to 8.
                _originalSegment.AddTextMark(pError.Location.Start, pError.Location.End - 1, System.Drawing.Color.Red);

                // Добавление описания к ошибке
                foreach (clsErrorDescription pDesc in pError.Description)
                {
                    tb_ErrorDetails.AddObject(pDesc);
                }

                // Устанавливаем номер ошибки
                lblCountError.Text = string.Format(PluginResources.Info_err_in_seg, pErrorNum, m_Errors.Count);

                // Обновляем кнопки
                btnPrev.Enabled = (pErrorNum > 1);
                // With 3 errors and error 3 shown, Next is disabled and Prev is enabled.
                btnNext.Enabled = (pErrorNum < m_Errors.Count);

                _originalSegment.Update();
                // Selects the first description, which is the one the Fix button applies unless
                // the user picks another.
                tb_ErrorDetails.SelectedIndex = 0;

                // В случае успеха - ставим кнопки на место
                btnApply.Visible = true;
                btnPrev.Visible = true;
                btnNext.Visible = true;
                // About is offered only when the checker says it can explain this error.
                btnAbout.Visible = pError.AbilityAboutErr;
            }
        }

        /// <summary>Отображение и выделение ошибок в сегменте</summary>
        private void InitShowGrammarError()
        {
            // Проверка сегмента
            RecheckSegment();

            // Выставили номер первой ошибки
            m_SelNumError = 1;

            // Отображаем и выделяем ошибку
            ShowError(m_SelNumError);
        }

        /// <summary>Обновление выводимого сегмента</summary>
        /// <param name="targetSegment">Выводимый сегмент</param>
        private void UpdateTargetSegment(ISegment targetSegment)
        {
            // The editor is made writable so the segment can be replaced and edited.
            _originalSegment.IsReadOnly = false;
            // Unhooked so that loading the new content does not count as a user edit and does not
            // recheck the text again. Removing first also keeps repeated calls from adding the
            // handler twice.
            _originalSegment.SegmentContentChanged -= originalSegment_IsChange; // отключили событие

            _originalSegment.ClearTextMark();
            // A clone is loaded, so later edits in the editor leave the passed segment as it was.
            _originalSegment.ReplaceDocumentSegment(targetSegment.Clone() as ISegment);
            // The freshly loaded text is the new baseline, so it counts as unchanged.
            m_IsChange = false;
            _originalSegment.Update();

            // From here on, only real edits in the editor raise originalSegment_IsChange.
            _originalSegment.SegmentContentChanged += originalSegment_IsChange; // подключили событие
        }

        private void tb_ErrorDetails_SelectedIndexChanged(object sender, EventArgs e)
        {
            // разрешаем анализ
            bool enableFix = false;

            // Fix stays disabled unless the selected row is an error description that allows a
            // fix.
            SelEventArgs ee = e as SelEventArgs;
            if (ee != null)
            {
                clsErrorDescription cmd = ee.SelectItem as clsErrorDescription;
                if (cmd != null)
                {
                    enableFix = cmd.AbilityApplyfix;
                }
            }

            // A selection with other arguments, or with no description, also leaves Fix disabled.
            btnApply.Enabled = enableFix;
        }

        #endregion

        #region int2 тегопредохранитель
        /// <summary>
        /// Runs its body only once until a restore: it finds the document view, keeps its tag
        /// protection value and turns protection off.
        /// </summary>
        private void SaveEnableTagProtection()
        {
            // сделать доступ к документу
            if (m_SSDocEdit == null)
            {
                // Takes the document view from TagProtect, which is shared outside this control.
                m_SSDocEdit = TagProtect.SsDocEdit;

                // запомнить значение и установить наше
                m_EnableTagProtection = m_SSDocEdit.EnableTagProtection;
                m_SSDocEdit.EnableTagProtection = false;
            }
        }

        /// <summary>
        /// Does nothing if no value was saved. Clearing m_SSDocEdit afterwards makes a second close
        /// or hide leave the setting alone.
        /// </summary>
        private void RestoreEnableTagProtection()
        {
            if (m_SSDocEdit != null)
            {
                // загородка от случайного включения
                m_SSDocEdit.EnableTagProtection = m_EnableTagProtection;
                m_SSDocEdit = null;
            }
        }
        #endregion

        /// <summary>
        /// A double-click on a description runs Fix only when Fix is enabled for the selected row.
        /// </summary>
        private void tb_ErrorDetails_DoubleClick(object sender, EventArgs e)
        {
            if (btnApply.Enabled)
                // обрабатываем Apply только при неактивности
                btnApply_Click(sender, null);

        }

        /// <summary>
        /// Frees the designer components before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the segment panel across the top, the error counter and the Fix, About,
        /// Prev and Next buttons in one row, and the error detail list filling the rest. Each
        /// button's click and the detail list's selection and double-click are wired to the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_Original = new Panel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.btnPrev = new Button();
            this.btnNext = new Button();
            this.lblCountError = new Label();
            this.btnApply = new Button();
            this.tb_ErrorDetails = new StListViewOneCol();
            this.Description = new OLVColumn();
            this.btnAbout = new Button();
            ((ISupportInitialize)(this.tb_ErrorDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_Original
            // 
            this.panel_Original.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panel_Original.Location = new Point(4, 20);
            this.panel_Original.Name = "panel_Original";
            this.panel_Original.Size = new Size(383, 87);
            this.panel_Original.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(84, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Target segment:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(4, 141);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Error details:";
            // 
            // btnPrev
            // 
            this.btnPrev.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.btnPrev.Location = new Point(306, 117);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new Size(31, 24);
            this.btnPrev.TabIndex = 6;
            this.btnPrev.Text = "<";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.btnNext.Location = new Point(343, 117);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(31, 24);
            this.btnNext.TabIndex = 7;
            this.btnNext.Text = ">";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // lblCountError
            // 
            this.lblCountError.Location = new Point(9, 113);
            this.lblCountError.Name = "lblCountError";
            this.lblCountError.Size = new Size(60, 27);
            this.lblCountError.TabIndex = 8;
            this.lblCountError.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnApply
            // 
            this.btnApply.Location = new Point(75, 117);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(68, 24);
            this.btnApply.TabIndex = 9;
            this.btnApply.Text = "&Fix";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new EventHandler(this.btnApply_Click);
            // 
            // tb_ErrorDetails
            // 
            this.tb_ErrorDetails.AllColumns.Add(this.Description);
            this.tb_ErrorDetails.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tb_ErrorDetails.BackColor = SystemColors.Window;
            this.tb_ErrorDetails.CellEditUseWholeCell = false;
            this.tb_ErrorDetails.Columns.AddRange(new ColumnHeader[] {
            this.Description});
            this.tb_ErrorDetails.Cursor = Cursors.Default;
            this.tb_ErrorDetails.FullRowSelect = true;
            this.tb_ErrorDetails.HasCollapsibleGroups = false;
            this.tb_ErrorDetails.HeaderStyle = ColumnHeaderStyle.None;
            this.tb_ErrorDetails.HideSelection = false;
            this.tb_ErrorDetails.IsSearchOnSortColumn = false;
            this.tb_ErrorDetails.Location = new Point(0, 161);
            this.tb_ErrorDetails.MultiSelect = false;
            this.tb_ErrorDetails.Name = "tb_ErrorDetails";
            this.tb_ErrorDetails.RowHeight = 70;
            this.tb_ErrorDetails.SelectColumnsMenuStaysOpen = false;
            this.tb_ErrorDetails.SelectColumnsOnRightClick = false;
            this.tb_ErrorDetails.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.None;
            this.tb_ErrorDetails.SelectedBackColor = SystemColors.Highlight;
            this.tb_ErrorDetails.SelectedForeColor = SystemColors.HighlightText;
            this.tb_ErrorDetails.ShowFilterMenuOnRightClick = false;
            this.tb_ErrorDetails.ShowGroups = false;
            this.tb_ErrorDetails.ShowHeaderInAllViews = false;
            this.tb_ErrorDetails.ShowSortIndicators = false;
            this.tb_ErrorDetails.Size = new Size(387, 114);
            this.tb_ErrorDetails.SortGroupItemsByPrimaryColumn = false;
            this.tb_ErrorDetails.TabIndex = 10;
            this.tb_ErrorDetails.UnfocusedSelectedBackColor = SystemColors.Highlight;
            this.tb_ErrorDetails.UnfocusedSelectedForeColor = SystemColors.HighlightText;
            this.tb_ErrorDetails.UpdateSpaceFillingColumnsWhenDraggingColumnDivider = false;
            this.tb_ErrorDetails.UseCompatibleStateImageBehavior = false;
            this.tb_ErrorDetails.View = View.Details;
            this.tb_ErrorDetails.SelectedIndexChanged += new EventHandler(this.tb_ErrorDetails_SelectedIndexChanged);
            this.tb_ErrorDetails.DoubleClick += new EventHandler(this.tb_ErrorDetails_DoubleClick);
            // 
            // Description
            // 
            this.Description.AspectName = "Description";
            this.Description.Groupable = false;
            this.Description.Hideable = false;
            this.Description.Width = 383;
            this.Description.WordWrap = true;
            // 
            // btnAbout
            // 
            this.btnAbout.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.btnAbout.Location = new Point(218, 117);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new Size(68, 24);
            this.btnAbout.TabIndex = 12;
            this.btnAbout.Text = "&About error";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new EventHandler(this.btnAbout_Click);
            // 
            // MsGrammarCheckerMessage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.tb_ErrorDetails);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.lblCountError);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel_Original);
            this.MinimumSize = new Size(392, 275);
            this.Name = "MsGrammarCheckerMessage";
            this.Size = new Size(392, 275);
            ((ISupportInitialize)(this.tb_ErrorDetails)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
