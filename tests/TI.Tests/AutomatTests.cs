/*
 * Exercises Automat through temporary files: each test writes automaton text to disk, loads or
 * checks it, and where saving is involved compares the whole saved file with expected text.
 */
using System;
using System.IO;
using Xunit;

namespace TI.Tests
{
    public class AutomatTests
    {
        // dva různé automaty; v součinu jsou dvojice AC a BC nedosažitelné
        const string Prvni = "DKAR / prvni\n2\n2\nA B\nB A\nA\n1 B\n";
        const string Druhy = "DKAR\n3\n3\nB A C\nA B A\nA C B\nA\n1 B\n";

        /// <summary>
        /// Writes the given text to a new, uniquely named temporary file and returns its path,
        /// because the tests hand Automat file paths rather than text.
        /// </summary>
        static string Soubor(string obsah)
        {
            string cesta = Path.GetTempFileName();
            File.WriteAllText(cesta, obsah);
            return cesta;
        }

        /// <summary>
        /// Builds the expected saved text: lines joined by the platform newline, with no trailing
        /// line break.
        /// </summary>
        static string Radky(params string[] radky)
        {
            return string.Join(Environment.NewLine, radky);
        }

        [Fact]
        public void NasobeniUlozi_DosazitelneDvojice()
        {
            Automat vysledek = Automat.NasobAutomat(new Automat(Soubor(Prvni)), new Automat(Soubor(Druhy)));
            string vystup = Path.GetTempFileName();
            Automat.UlozAutomat(vysledek, vystup);

            // The whole file is compared at once, so spacing, line endings and line order must all
            // match exactly.
            Assert.Equal(Radky("DKAR", "4", "2", "B C", "A D", "D A", "C B", "A", "1 D"), File.ReadAllText(vystup));
        }

        [Fact]
        public void Validator_RozpoznaTypDKAR()
        {
            Assert.True(Automat.OverAutomat(Soubor(Prvni)));
            // The same body with a different type line must be rejected.
            Assert.False(Automat.OverAutomat(Soubor("NKA\n2\n2\nA B\nB A\nA\n1 B\n")));
        }

        [Fact]
        public void Optimalizator_ZapiseSouborBezKomentaru()
        {
            // Blank lines, extra spaces and slash comments, including those after values, must all
            // be dropped when the automaton is saved.
            string vstup = Soubor("\nDKAR   / typ\n\n/ stavy a vstupy\n2\n  2\n  A   B  / radek A\nB A\n\nA / pocatecni\n1   B\n");
            string vystup = Path.GetTempFileName();
            Automat.UlozAutomat(new Automat(vstup), vystup);

            Assert.Equal(Radky("DKAR", "2", "2", "A B", "B A", "A", "1 B"), File.ReadAllText(vystup));

            // prázdný řádek a komentář na konci souboru
            Automat.UlozAutomat(new Automat(Soubor(Prvni + "\n/ konec\n")), vystup);
            Assert.Equal(Radky("DKAR", "2", "2", "A B", "B A", "A", "1 B"), File.ReadAllText(vystup));

            // deset koncových stavů, jak je zapíše i uložený součin
            string tabulka = Radky("A B", "A B", "A B", "A B", "A B", "A B", "A B", "A B", "A B", "A B");
            // A two-digit final-state count must round-trip unchanged together with its ten names.
            Automat.UlozAutomat(new Automat(Soubor("DKAR\n10\n2\n" + tabulka + "\nA\n10 A B C D E F G H I J\n")), vystup);
            Assert.Equal(Radky("DKAR", "10", "2", tabulka, "A", "10 A B C D E F G H I J"), File.ReadAllText(vystup));
        }

        [Fact]
        public void PoskozenyObsah_VyhodiFormatException()
        {
            // A word where a number is expected must make the constructor throw FormatException.
            Assert.Throws<FormatException>(() => new Automat(Soubor("DKAR\ndva\n2\nA B\n")));
        }
    }
}
