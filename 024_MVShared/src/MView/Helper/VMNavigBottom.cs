                /*
                 * Keeps the bindable state of five bottom navigation buttons: Next, Commit,
                 * Finished, Abort and Back. Each button has five MViewType wrappers, for enabled,
                 * visibility, text, default and cancel. The constructor creates every wrapper, so
                 * all buttons start collapsed and disabled, with empty text, and neither default
                 * nor cancel. Callers change a button by passing a NavigBottomParameter to its
                 * SetBtn method, or to SetButtonNavigation, which picks that method from a
                 * NavigBottomBtnID. These methods only assign the wrappers' Value, so bound views
                 * learn of each change through the wrapper's own PropertyChanged. The wrapper
                 * skips that event when a value equal to a non-null current value is assigned.
                 */
                using System.Diagnostics;
                using MVShared.MView.DatabindingHelper;
                using MVShared.View.Helper;
                using MVShared.MView.BaseClasses;
                using System.Windows;

                namespace MVShared.MView.Helper
                {
                    // BEGIN REGION NavigBottom

                    public class VMNavigBottom : VMPageBase 
                    {
                        #region Fields
                        /// <summary>
                        /// Enabled flags for the four buttons that have explicit backing fields;
                        /// the Back button's wrappers are auto-properties further down. Each one
                        /// starts as false in the constructor.
                        /// </summary>
                        private MViewType<bool> _btnNextIsEnabled;
                        private MViewType<bool> _btnCommitIsEnabled;
                        private MViewType<bool> _btnFinishedIsEnabled;
                        private MViewType<bool> _btnAbortIsEnabled;

                        /// <summary>
                        /// Visibility wrappers. They start Collapsed, so a button takes no layout
                        /// space until a SetBtn call makes it Visible.
                        /// </summary>
                        private MViewType<Visibility> _btnAbortIsVisible;
                        private MViewType<Visibility> _btnCommitIsVisible;
                        private MViewType<Visibility> _btnFinishedIsVisible;
                        private MViewType<Visibility> _btnNextIsVisible;

                        /// <summary>
                        /// Button captions. They start as empty strings and are only overwritten
                        /// when a parameter carries a non-null Text, so a caption survives later
                        /// calls that pass null.
                        /// </summary>
                        private MViewType<string> _btnNextText;
                        private MViewType<string> _btnCommitText;
                        private MViewType<string> _btnFinishedText;
                        private MViewType<string> _btnAbortText;

                        /// <summary>
                        /// Default-button flags, copied from NavigBottomParameter.IsDefault on each
                        /// SetBtn call for that button. Nothing here keeps only one button default
                        /// at a time.
                        /// </summary>
                        private MViewType<bool> _btnNextIsDefault;
                        private MViewType<bool> _btnCommitIsDefault;
                        private MViewType<bool> _btnFinishedIsDefault;
                        private MViewType<bool> _btnAbortIsDefault;

                        /// <summary>
                        /// Cancel flags, copied from NavigBottomParameter.IsCancel. As with the
                        /// default flags, several buttons can be marked at once.
                        /// </summary>
                        private MViewType<bool> _btnNextIsCancel;
                        private MViewType<bool> _btnCommitIsCancel;
                        private MViewType<bool> _btnFinishedIsCancel;
                        private MViewType<bool> _btnAbortIsCancel;
                        #endregion Fields


                        #region Properties
                        /// <summary>
                        /// Wrapper for the Next button's enabled state. The setter stores a new
                        /// wrapper without raising any change event here, so a binding path through
                        /// this property is refreshed only by events from the wrapper itself.
                        /// </summary>
                        public MViewType<bool> BtnNextIsEnabled
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnNextIsEnabled;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnNextIsEnabled = value;
                            }
                        }


                        /// <summary>
                        /// Commit button's enabled wrapper, written by SetBtnCommit from
                        /// para.Enabled; it starts false.
                        /// </summary>
                        public MViewType<bool> BtnCommitIsEnabled
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnCommitIsEnabled;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnCommitIsEnabled = value;
                            }
                        }


                        /// <summary>
                        /// Finished button's enabled wrapper. SetBtnFinished writes it, and
                        /// NavigBottomBtnID.NavFinish routes to that method.
                        /// </summary>
                        public MViewType<bool> BtnFinishedIsEnabled
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnFinishedIsEnabled;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnFinishedIsEnabled = value;
                            }
                        }


                        /// <summary>
                        /// Abort button's enabled wrapper, also reached through SetButtonNavigation
                        /// with NavAbort.
                        /// </summary>
                        public MViewType<bool> BtnAbortIsEnabled
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnAbortIsEnabled;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnAbortIsEnabled = value;
                            }
                        }


                        /// <summary>
                        /// Abort visibility. NavigBottomParameter defaults Visi to Visible, so a
                        /// parameter built with the parameterless constructor shows the button.
                        /// </summary>
                        public MViewType<Visibility> BtnAbortIsVisible
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnAbortIsVisible;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnAbortIsVisible = value;
                            }
                        }


                        /// <summary>
                        /// Commit visibility wrapper, Collapsed until SetBtnCommit copies
                        /// para.Visi.
                        /// </summary>
                        public MViewType<Visibility> BtnCommitIsVisible
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnCommitIsVisible;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnCommitIsVisible = value;
                            }
                        }


                        /// <summary>
                        /// Finished visibility wrapper, Collapsed until SetBtnFinished copies
                        /// para.Visi.
                        /// </summary>
                        public MViewType<Visibility> BtnFinishedIsVisible
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnFinishedIsVisible;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnFinishedIsVisible = value;
                            }
                        }


                        /// <summary>
                        /// Next visibility wrapper. Unlike the caption, it is assigned on every
                        /// SetBtnNext call.
                        /// </summary>
                        public MViewType<Visibility> BtnNextIsVisible
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnNextIsVisible;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnNextIsVisible = value;
                            }
                        }


                        /// <summary>
                        /// Next caption wrapper, skipped by SetBtnNext when para.Text is null. For
                        /// example, new NavigBottomParameter(null, Visibility.Visible) changes
                        /// visibility and the flags but keeps the current text.
                        /// </summary>
                        public MViewType<string> BtnNextText
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnNextText;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnNextText = value;
                            }
                        }


                        /// <summary>
                        /// Commit caption; it follows the same null-Text rule as the Next caption.
                        /// </summary>
                        public MViewType<string> BtnCommitText
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnCommitText;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnCommitText = value;
                            }
                        }


                        /// <summary>
                        /// Finished caption, kept as it is when para.Text is null.
                        /// </summary>
                        public MViewType<string> BtnFinishedText
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnFinishedText;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnFinishedText = value;
                            }
                        }


                        /// <summary>
                        /// Abort caption. It is an empty string until first set and is kept when
                        /// para.Text is null.
                        /// </summary>
                        public MViewType<string> BtnAbortText
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnAbortText;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnAbortText = value;
                            }
                        }


                        /// <summary>
                        /// Next default flag, overwritten on every SetBtnNext call. A parameter
                        /// from the two-argument NavigBottomParameter constructor resets it to
                        /// false.
                        /// </summary>
                        public MViewType<bool> BtnNextIsDefault
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnNextIsDefault;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnNextIsDefault = value;
                            }
                        }


                        /// <summary>
                        /// Commit default flag, taken from para.IsDefault.
                        /// </summary>
                        public MViewType<bool> BtnCommitIsDefault
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnCommitIsDefault;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnCommitIsDefault = value;
                            }
                        }


                        /// <summary>
                        /// Finished default flag, taken from para.IsDefault.
                        /// </summary>
                        public MViewType<bool> BtnFinishedIsDefault
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnFinishedIsDefault;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnFinishedIsDefault = value;
                            }
                        }


                        /// <summary>
                        /// Abort default flag, taken from para.IsDefault.
                        /// </summary>
                        public MViewType<bool> BtnAbortIsDefault
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnAbortIsDefault;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnAbortIsDefault = value;
                            }
                        }


                        /// <summary>
                        /// Next cancel flag. Only the five-argument NavigBottomParameter
                        /// constructor or the IsCancel setter can make it true.
                        /// </summary>
                        public MViewType<bool> BtnNextIsCancel
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnNextIsCancel;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnNextIsCancel = value;
                            }
                        }


                        /// <summary>
                        /// Commit cancel flag, taken from para.IsCancel on each SetBtnCommit call.
                        /// </summary>
                        public MViewType<bool> BtnCommitIsCancel
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnCommitIsCancel;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnCommitIsCancel = value;
                            }
                        }


                        /// <summary>
                        /// Finished cancel flag, taken from para.IsCancel on each SetBtnFinished
                        /// call.
                        /// </summary>
                        public MViewType<bool> BtnFinishedIsCancel
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnFinishedIsCancel;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnFinishedIsCancel = value;
                            }
                        }


                        /// <summary>
                        /// Abort cancel flag. Like the others, its SetBtn method writes it on every
                        /// call.
                        /// </summary>
                        public MViewType<bool> BtnAbortIsCancel
                        {
                            [DebuggerNonUserCode()]
                            get
                            {
                                return _btnAbortIsCancel;
                            }

                            [DebuggerNonUserCode()]
                            set
                            {
                                _btnAbortIsCancel = value;
                            }
                        }

                        /// <summary>
                        /// The Back button's state uses auto-properties with no backing fields. The
                        /// constructor fills them through their setters, and SetBtnBack, reached by
                        /// NavigBottomBtnID.NavPrev, writes their values.
                        /// </summary>
                        public MViewType<bool> BtnBackIsEnabled { get; set; }
                        public MViewType<Visibility> BtnBackIsVisible { get; set; }
                        public MViewType<string> BtnBackText { get; set; }
                        public MViewType<bool> BtnBackIsDefault { get; set; }
                        public MViewType<bool> BtnBackIsCancel { get; set; }

                        #endregion Properties


                        /// <summary>
                        /// Creates every wrapper up front, so the Set methods and bindings can
                        /// dereference them without null checks. The view starts with no visible
                        /// button.
                        /// </summary>
                        [DebuggerNonUserCode()]
                        public VMNavigBottom()
                        {
                            this._btnNextIsEnabled = new MViewType<bool>(false);
                            this._btnCommitIsEnabled = new MViewType<bool>(false);
                            this._btnFinishedIsEnabled = new MViewType<bool>(false);
                            this._btnAbortIsEnabled = new MViewType<bool>(false);
                            // Collapsed rather than Hidden, so buttons that are not yet configured
                            // leave no gap in the layout.
                            this._btnAbortIsVisible = new MViewType<Visibility>(Visibility.Collapsed);
                            this._btnCommitIsVisible = new MViewType<Visibility>(Visibility.Collapsed);
                            this._btnFinishedIsVisible = new MViewType<Visibility>(Visibility.Collapsed);
                            this._btnNextIsVisible = new MViewType<Visibility>(Visibility.Collapsed);
                            // Captions start as empty strings rather than null. A null Text in a
                            // later parameter leaves these empty strings in place.
                            this._btnNextText = new MViewType<string>("");
                            this._btnCommitText = new MViewType<string>("");
                            this._btnFinishedText = new MViewType<string>("");
                            this._btnAbortText = new MViewType<string>("");
                            this._btnNextIsDefault = new MViewType<bool>(false);
                            this._btnCommitIsDefault = new MViewType<bool>(false);
                            this._btnFinishedIsDefault = new MViewType<bool>(false);
                            this._btnAbortIsDefault = new MViewType<bool>(false);
                            this._btnNextIsCancel = new MViewType<bool>(false);
                            this._btnCommitIsCancel = new MViewType<bool>(false);
                            this._btnFinishedIsCancel = new MViewType<bool>(false);
                            this._btnAbortIsCancel = new MViewType<bool>(false);
                            // The Back wrappers are set through their auto-property setters, with
                            // the same initial values as the other buttons.
                            this.BtnBackIsEnabled = new MViewType<bool>(false);
                            this.BtnBackIsVisible = new MViewType<Visibility>(Visibility.Collapsed);
                            this.BtnBackText = new MViewType<string>("");
                            this.BtnBackIsDefault = new MViewType<bool>(false);
                            this.BtnBackIsCancel = new MViewType<bool>(false);
                        }

                        /// <summary>
                        /// Copies one parameter into the Next wrappers. para must not be null,
                        /// since its members are read without a check. Text is applied only when
                        /// non-null, but the other four values are always assigned, so every call
                        /// sets visibility, enabled, cancel and default together.
                        /// </summary>
                        public void SetBtnNext(NavigBottomParameter para)
                        {
                            // The null check is the only guard: an empty string is still applied
                            // and blanks the caption.
                            if (para.Text != null)
                            {
                                BtnNextText.Value = para.Text;
                            }

                            BtnNextIsVisible.Value = para.Visi;
                            BtnNextIsEnabled.Value = para.Enabled;
                            BtnNextIsCancel.Value = para.IsCancel;
                            BtnNextIsDefault.Value = para.IsDefault;
                        }

                        /// <summary>
                        /// Same steps as SetBtnNext, applied to the Finished wrappers.
                        /// </summary>
                        public void SetBtnFinished(NavigBottomParameter para)
                        {
                            if (para.Text != null)
                            {
                                BtnFinishedText.Value = para.Text;
                            }

                            BtnFinishedIsVisible.Value = para.Visi;
                            BtnFinishedIsEnabled.Value = para.Enabled;
                            BtnFinishedIsCancel.Value = para.IsCancel;
                            BtnFinishedIsDefault.Value = para.IsDefault;
                        }

                        /// <summary>
                        /// Same steps as SetBtnNext, applied to the Commit wrappers.
                        /// </summary>
                        public void SetBtnCommit(NavigBottomParameter para)
                        {
                            if (para.Text != null)
                            {
                                BtnCommitText.Value = para.Text;
                            }

                            BtnCommitIsVisible.Value = para.Visi;
                            BtnCommitIsEnabled.Value = para.Enabled;
                            BtnCommitIsCancel.Value = para.IsCancel;
                            BtnCommitIsDefault.Value = para.IsDefault;
                        }

                        /// <summary>
                        /// Same steps as SetBtnNext, applied to the Abort wrappers.
                        /// </summary>
                        public void SetBtnAbort(NavigBottomParameter para)
                        {
                            if (para.Text != null)
                            {
                                BtnAbortText.Value = para.Text;
                            }

                            BtnAbortIsVisible.Value = para.Visi;
                            BtnAbortIsEnabled.Value = para.Enabled;
                            BtnAbortIsCancel.Value = para.IsCancel;
                            BtnAbortIsDefault.Value = para.IsDefault;
                        }


                        /// <summary>
                        /// Same pattern as SetBtnNext, for the back button.
                        /// </summary>
                        public void SetBtnBack(NavigBottomParameter para)
                        {
                            if (para.Text != null)
                            {
                                BtnBackText.Value = para.Text;
                            }

                            // Visi is written even when it equals the current value; the wrapper
                            // itself suppresses the event in that case.
                            BtnBackIsVisible.Value = para.Visi;
                            BtnBackIsEnabled.Value = para.Enabled;
                            BtnBackIsCancel.Value = para.IsCancel;
                            BtnBackIsDefault.Value = para.IsDefault;
                        }

                        /// <summary>
                        /// Routes a parameter to the SetBtn method named by id and reports whether
                        /// id was handled. NavPrev maps to the Back button. Nothing is accepted as
                        /// a no-op and returns true. Any other value, such as a number cast to
                        /// NavigBottomBtnID that matches no case, returns false and changes
                        /// nothing.
                        /// </summary>
                        public bool SetButtonNavigation(NavigBottomBtnID id, NavigBottomParameter para)
                        {
                            bool ret = true;

                            switch (id)
                            {
                                case NavigBottomBtnID.NavAbort:
                                    SetBtnAbort(para);
                                    break;
                                case NavigBottomBtnID.NavFinish:
                                    SetBtnFinished(para);
                                    break;
                                case NavigBottomBtnID.NavNext:
                                    SetBtnNext(para);
                                    break;
                                case NavigBottomBtnID.NavCommit:
                                    SetBtnCommit(para);
                                    break;
                                case NavigBottomBtnID.NavPrev:
                                    SetBtnBack(para);
                                    break;

                                // Nothing is a handled no-op that never reads para, so a null
                                // parameter does no harm only on this path.
                                case NavigBottomBtnID.Nothing:
                                    break;
                                default:
                                    ret = false;
                                    break;
                            }

                            // ret is true for every named case, including Nothing, and false only
                            // from the default branch.
                            return ret;
                        }
                    }
                }
