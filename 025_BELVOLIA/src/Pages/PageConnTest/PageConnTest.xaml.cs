using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;


using MVShared.MView;
using LORRAVEX.Model.INetAvailManager;

using BELVOLIA.Shared.View;
using BELVOLIA.Shared.View.Helper;
using BELVOLIA.Shared.Model;

namespace BELVOLIA.Pages.PageConnTest
{
}
