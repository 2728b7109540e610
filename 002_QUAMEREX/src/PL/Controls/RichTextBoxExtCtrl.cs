/*
 * Code-behind for a WPF user control that only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
namespace QUAMEREX.PL.Controls;
public partial class RichTextBoxExtCtrl : UserControl
{
	public RichTextBoxExtCtrl()
	{
		InitializeComponent();
	}
}
