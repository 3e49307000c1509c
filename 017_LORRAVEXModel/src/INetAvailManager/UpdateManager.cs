/*
 * Turns the outcome of an update check into user messages, a stored check schedule and possibly
 * the start of an update. On success with no update, the user is told and the current time and
 * NextLoad are stored. With an update available, the user is asked, the schedule is stored, and
 * the update is started if the user chooses it. On an error, only a failure message is shown.
 */
namespace LORRAVEX.Model.INetAvailManager
{
    using Welvetro.CommonUtils;
    using Welvetro.MSystemHlp.NMUpdate;
    using Welvetro.MSystemHlp.OS;
    using System;

    public class UpdateManager
    {
        private UpdateManager.ISystemInteraction _system;
        private ITrace _tracer;

        private UpdateManager(ITraceFactory tFactory, UpdateManager.ISystemInteraction system)
        {
            ParameterTester.TestObjectArgumentsOnNull(new object[] { tFactory, system });
            this._tracer = tFactory.GetDebugTracer();
            this._system = system;
        }

        public static UpdateManager Create(ITraceFactory tFactory, UpdateManager.ISystemInteraction system)
        {
            return new UpdateManager(tFactory, system);
        }

        /// <summary>
        /// Stores now as the last check and the ini's NextLoad as the wait interval.
        /// </summary>
        private void SetNextLoad(UpdatesIni iniContainer)
        {
            this._system.SetLastOnlineUpdateCheck(DateTime.Now);
            this._system.SetNextLoadWaitInterval(iniContainer.NextLoad);
        }

        /// <summary>
        /// Returns only SUCCESS or SUCCESS_KILL_SEQUENCE; iniContainer is read only when errorCode
        /// is ERROR_SUCCESS.
        /// </summary>
        public UpdateManager.ActionResult ProcessUpdateResult(SystemErrorCodes errorCode, UpdatesIni iniContainer, UpdateManager.IUserInteraction user)
        {
            if (errorCode == SystemErrorCodes.ERROR_SUCCESS)
            {
                this._tracer.Writeline("CheckForUpdate with UpdateAvailable == {0}", new object[] { iniContainer.UpdateAvailable });
                if (!iniContainer.UpdateAvailable)
                {
                    this._tracer.Writeline("Informing user that no update is available.", new object[0]);
                    user.ShowNoUpdateMessageToUser();
                    this.SetNextLoad(iniContainer);
                    return UpdateManager.ActionResult.SUCCESS;
                }
                UpdateManager.UserAnswer userAnswer = user.UpdateAvailAskUserWhatToDo(iniContainer);
                // Stored before the answer is acted on, so declining, or an ERROR answer, still
                // pushes back the next check.
                this.SetNextLoad(iniContainer);
                switch (userAnswer)
                {
                    case UpdateManager.UserAnswer.DO_UPDATE:
                        this._tracer.Writeline("User requested to do update.", new object[0]);
                        this._system.StartUpdate(iniContainer);
                        // Tells the caller to end the sequence because an update is being started.
                        return UpdateManager.ActionResult.SUCCESS_KILL_SEQUENCE;

                    case UpdateManager.UserAnswer.NOT_DO_UPDATE:
                        this._tracer.Writeline("user declined to do update!", new object[0]);
                        return UpdateManager.ActionResult.SUCCESS;

                    case UpdateManager.UserAnswer.ERROR:
                        this._tracer.Writeline("undefined user result!", new object[0]);
                        return UpdateManager.ActionResult.SUCCESS;
                }
                // Reached only for a UserAnswer value outside the three named members, such as a
                // cast integer.
                throw new ApplicationException();
            }
            this._tracer.Writeline("CheckForUpdate with error == {0}", new object[] { errorCode });
            // The schedule is left unchanged on error.
            user.ShowUpdateFailedMessageToUser(errorCode);
            return UpdateManager.ActionResult.SUCCESS;
        }

        public enum ActionResult
        {
            SUCCESS,
            SUCCESS_KILL_SEQUENCE,
            NO_SUCCESS,
            NO_SUCCESS_BUT_DO_REMOVE,
            /// <summary>
            /// Alias with the same value as SUCCESS_KILL_SEQUENCE.
            /// </summary>
            Update = SUCCESS_KILL_SEQUENCE
        }

        public interface ISystemInteraction
        {
            void SetLastOnlineUpdateCheck(DateTime dateTime);
            void SetNextLoadWaitInterval(uint p);
            void StartUpdate(UpdatesIni iniContainer);
        }

        public interface IUserInteraction
        {
            void ShowNoUpdateMessageToUser();
            void ShowUpdateFailedMessageToUser(SystemErrorCodes ErrorCode);
            UpdateManager.UserAnswer UpdateAvailAskUserWhatToDo(UpdatesIni iniContainer);
        }

        public enum UserAnswer
        {
            DO_UPDATE,
            NOT_DO_UPDATE,
            ERROR,
            /// <summary>
            /// The three aliases share the values of DO_UPDATE, NOT_DO_UPDATE and ERROR.
            /// </summary>
            Update = DO_UPDATE,
            NoUpdate = NOT_DO_UPDATE,
            UNKNOWN = ERROR
        }
    }
}
