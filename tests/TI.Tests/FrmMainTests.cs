/*
 * Checks that the main form's multiply button follows the two file path boxes: it is enabled when
 * both name an existing automaton file and disabled once the first names a missing one.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TI.Tests
{
    public class FrmMainTests
    {
        [Fact]
        public void Nasobit_ZakazanoPoZmeneSouboru1NaNeexistujici()
        {
            string soubor = Path.GetTempFileName();
            File.WriteAllText(soubor, "DKAR\n2\n2\nA B\nB A\nA\n1 B\n");

            using (frmMain frm = new frmMain())
            {
                Control tbSoubor1 = frm.Controls["tbSoubor1"];
                Control btnNasobit = frm.Controls["btnNasobit"];

                tbSoubor1.Text = soubor;
                frm.Controls["tbSoubor2"].Text = soubor;
                Assert.True(btnNasobit.Enabled);

                // Appending a character gives a path that was never created.
                tbSoubor1.Text = soubor + "x";
                Assert.False(btnNasobit.Enabled);
            }
        }
    }
}
