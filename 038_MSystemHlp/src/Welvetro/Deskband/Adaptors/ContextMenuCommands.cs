using System;
using Welvetro.CommonUtils;

namespace Welvetro.Deskband.Adaptors
{
    /// <summary>Deskband menu commands mapped to the program's actions; an exception of an action goes to the catcher.</summary>
    public class ContextMenuCommands : IDeskbandCommands
    {
        private readonly DoWithLambdaCatch _catcher;
        private readonly Action _open, _view, _exit, _about, _newConnection, _dslConnectionTest;

        private ContextMenuCommands(DoWithLambdaCatch catcher, Action open, Action view, Action exit, Action about, Action newConnection, Action dslConnectionTest)
        {
            _catcher = catcher;
            _open = open;
            _view = view;
            _exit = exit;
            _about = about;
            _newConnection = newConnection;
            _dslConnectionTest = dslConnectionTest;
        }

        public static IDeskbandCommands Create(DoWithLambdaCatch catcher, Action open, Action view, Action exit, Action about, Action newConnection, Action dslConnectionTest)
        {
            ParameterTester.TestObjectArgumentsOnNull(catcher, open, view, exit, about, newConnection, dslConnectionTest);
            return new ContextMenuCommands(catcher, open, view, exit, about, newConnection, dslConnectionTest);
        }

        public void Open() { _catcher(_open); }
        public void View() { _catcher(_view); }
        public void Exit() { _catcher(_exit); }
        public void About() { _catcher(_about); }
        public void NewConnection() { _catcher(_newConnection); }
        public void DSLConnectionTest() { _catcher(_dslConnectionTest); }
    }
}
