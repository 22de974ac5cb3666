// Stand-in for BSE.Windows.Forms, an outside panel library that no registry serves. Only what
// this program calls is here.
namespace BSE.Windows.Forms
{
}
