using System;
using System.Collections.Generic;
using System.Linq;

namespace TI
{
    /// <summary>
    /// Třída reprezentující determinovaný konečný automat.
    /// </summary>
    public class Automat
    {
        /// <summary>
        /// Marker that OverAutomat looks for in the first non-empty line. A file-loaded automaton
        /// keeps that whole first item as typ, and UlozAutomat writes typ back out.
        /// </summary>
        private const string TYP = "DKAR";  //konstanta udávající typ automatu DKAR

        private System.IO.StreamReader reader; //proud ze souboru
        private int pocet_stavu;        //počet stavů přechodové tabulky
        private int pocet_vstupu;       //počet prvků ve vstupní abecedě
        private char[,] prechodova_tabulka; //přechodová tabulka
        private char pocatecni_stav;    //počáteční stav
        private int pocet_koncovych_stavu; //počet koncových stavů
        private char[] koncove_stavy;   //koncové stavy
        private string soubor = ""; //uložiště pro název souboru, pokud je jeden zadán
        private string typ = "";        //typ konečného automatu



        /// <summary>
        /// Konstruktor, který převezme konečný automat
        /// </summary>
        /// <param name="pocet_stavu">Počet stavů automatu</param>
        /// <param name="pocet_vstupu">Počet prvků ve vstupní abecedě</param>
        /// <param name="prechodova_tabulka">Tabulka přechodů</param>
        /// <param name="pocatecni_stav">Počáteční stav automatu</param>
        /// <param name="pocet_koncovych_stavu">Počet koncových  stavů automatu</param>
        /// <param name="koncove_stavy">Koncové stavy automatu</param>
        public Automat(int pocet_stavu, int pocet_vstupu, char[,] prechodova_tabulka, char pocatecni_stav,int pocet_koncovych_stavu, char[] koncove_stavy)
        {
            // Arrays are stored as passed, not copied, so later changes by the caller show
            // through. typ is fixed to DKAR so a saved product passes OverAutomat.
            typ = TYP;
            this.pocet_stavu = pocet_stavu;
            this.pocet_vstupu = pocet_vstupu;
            this.prechodova_tabulka = prechodova_tabulka;
            this.pocatecni_stav = pocatecni_stav;
            this.pocet_koncovych_stavu = pocet_koncovych_stavu;
            this.koncove_stavy = koncove_stavy;
        }

        /// <summary>
        /// The header is checked in a separate pass before the file is opened for reading; a failed
        /// check throws FormatException before any field is set.
        /// </summary>
        public Automat(string soubor)
        {
            if (!OverAutomat(soubor))
            {
                throw new FormatException("Nesprávný formát TI souboru");
            }
            this.soubor = soubor;
            reader = new System.IO.StreamReader(this.soubor);
            //výjimky obslouží zvenčí program
            Nacti();

        }

        /// <summary>
        /// Přečte soubor a převezme data.
        /// </summary>
        private void Nacti()
        {
            // Items are read in order: type, state count, input count, the transition rows, start
            // state and the final-state line. Any exception while parsing, including a missing
            // line, surfaces as FormatException.
            try
            {
                //pořadí právě načítané položky souboru
                int poradi = 1;
                // Lines blank after comment removal are skipped between items, but the skip stops
                // at end of stream, so a trailing blank line still counts as an item. Items after
                // the sixth fall through the switch and are ignored.
                while (!reader.EndOfStream)
                {
                    //text načítaný ze souboru
                    string text;
                    while ((text = odstranKomentare(reader.ReadLine())).Length == 0 && !reader.EndOfStream) ;

                    //zpracuje data na základě pořadí položky
                    switch (poradi)
                    {
                        case 1:
                            //typ konečného automatu
                            typ = text;
                            break;
                        case 2:
                            //počet stavů automatu
                            pocet_stavu = int.Parse(text);
                            break;
                        case 3:
                            //počet prvků ve vstupní abecedě
                            pocet_vstupu = int.Parse(text);
                            break;
                        // The table is one item: its first row is the line already read, the rest
                        // are read straight with ReadLine, so blank or comment-only lines inside
                        // the table are not skipped. Each non-space character is one cell; a row
                        // with more cells than pocet_vstupu throws, one with fewer leaves '\0'
                        // cells.
                        case 4:
                            //načtení prvního stavu přechodové tabulky
                            prechodova_tabulka = new char[pocet_stavu, pocet_vstupu];

                            //cyklus pro načítání celé tabulky
                            for (int k = 0;k<pocet_stavu;k++)
                            {
                                //indexovací proměná pro další dva načítací cykly
                                int l = 0;

                                //odebere všechny neplatné znaky a převezme data
                                foreach (char znak in text)
                                {
                                    // Only the space character separates cells; a tab inside a row
                                    // is stored as a cell.
                                    if (!znak.Equals(' '))
                                    {
                                        prechodova_tabulka[k, l] = znak;
                                        l++;
                                    }
                                }


                                //načte další řádek, pokud nejde o poslední stav
                                if (k + 1 < pocet_stavu)
                                {
                                    // ReadLine returns null past the end of the file, which makes
                                    // odstranKomentare throw, so a short table becomes
                                    // FormatException.
                                    text = odstranKomentare(reader.ReadLine());
                                }

                            }

                            break;
                        // Only the first character is used; an empty line throws and becomes
                        // FormatException.
                        case 5:
                            //počáteční stav
                            pocatecni_stav = text[0];
                            break;
                        // The line starts with the count in digits, then the states: for "2 A C",
                        // cislic is 1, the count is 2 and the states are A and C. A line without
                        // leading digits fails int.Parse; more states than the count throws, fewer
                        // leave '\0' entries.
                        case 6:
                            //Načtení koncových stavů
                            //první číslo je počet koncových stavů
                            int cislic = text.TakeWhile(char.IsDigit).Count();
                            pocet_koncovych_stavu = int.Parse(text.Substring(0, cislic));

                            //inicializace pole koncových stavů
                            koncove_stavy = new char[pocet_koncovych_stavu];

                            //indexovací proměná pro načítání písmen koncových stavů
                            int i = 0;

                                //odebere všechny neplatné znaky a převezme data
                            foreach (char znak in text.Substring(cislic))
                            {
                                if (!znak.Equals(' '))
                                {
                                    koncove_stavy[i] = znak;
                                    i++;

                                }
                            }

                            break;

                    }
                    // Advances once per item; the whole table counts as item 4.
                    poradi++;




                }
                //uzavře proud pro soubor
                reader.Dispose();
                
            }
            catch (Exception)
            {
                throw new FormatException("Nesprávný formát TI souboru");
            }
        }


        /// <summary>
        /// Vrátí řetězec bez komentáře.
        /// </summary>
        /// <param name="text">Textový řetězec s komentářem</param>
        /// <returns></returns>
        private string odstranKomentare(string text)
        {
            // Everything from the first '/' on is a comment, so '/' cannot appear in data. A null
            // line throws here.
            if (text.Contains("/"))
            {
                text = text.Substring(0, text.IndexOf("/"));
            }
            text = text.Trim();
            return text;
        }

        /// <summary>
        /// Ověří, jestli se jedná o DKAR automat. Pokud ne, vrací false.
        /// </summary>
        /// <param name="soubor">Cesta k souboru pro automat</param>
        public static bool OverAutomat(string soubor)
        {
            // Only the first non-empty line is examined and it only has to contain DKAR somewhere;
            // the rest of the file is not read. Lines of spaces or comments count as non-empty. An
            // empty file returns false.
            System.IO.StreamReader reader;

            try
            {
                reader = new System.IO.StreamReader(soubor);
            }
            catch (System.IO.IOException)
            {
                // FileNotFoundException and DirectoryNotFoundException derive from IOException and
                // end here; others, such as UnauthorizedAccessException, propagate.
                return false;
            }

            string line;
            try
            {
                do
                {
                    line = reader.ReadLine();
                } while (line != null && line.Length == 0);
            }
            finally
            {
                reader.Dispose();
            }
            
                if (line != null && line.Contains(TYP))
                {
                    return true;
                }
            
            return false;
        }

        /// <summary>
        /// Vrací součin dvou automatů.
        /// </summary>
        /// <param name="prvni">První z automatů</param>
        /// <param name="druhy">Druhý z automatů</param>
        /// <returns>Nový objekt, reprezentující součin</returns>
        public static Automat NasobAutomat(Automat prvni, Automat druhy)
        {
            // Builds the product from the pair of start states by breadth-first search, so only
            // reachable pairs become states. State letters must run from 'A', since getPrvni and
            // getDruhy use them as indexes; inputs are matched by column position, not by symbol.
            if (prvni == null || druhy == null)
            {
                throw new NullReferenceException("Jeden nebo oba z parametrů funkce je null");
            }

            // Any failure inside, such as a state letter outside the table, is rethrown as
            // FormatException.
            try
            {
                //TABULKA PŘECHODŮ
                //přechodová tabulka pro každý stav a dvojici stavů
                string[,][] prechodova = new string[prvni.pocet_stavu, druhy.pocet_stavu][];

                //FRONTA
                Queue<string> fronta = new Queue<string>();
                // Every pair ever enqueued, so each pair is processed once.
                List<string> vyskytuje = new List<string>();

                //počet stavů nového automatu
                int pocet_stavu_souc = 0;

                //nastaví aktuální stav
                string aktualni_stav = prvni.pocatecni_stav.ToString() + druhy.pocatecni_stav.ToString();

                // Only the first min(pocet_vstupu) columns are used; extra columns of the wider
                // automaton are dropped.
                int pocet_vstupu;
                //pro přechodovou abecedu vybere menší prvek 
                if (druhy.pocet_vstupu < prvni.pocet_vstupu)
                {
                    pocet_vstupu = druhy.pocet_vstupu;
                }
                else
                {
                    pocet_vstupu = prvni.pocet_vstupu;
                }



                //NAPLNĚNÍ FRONTY A TABULKY PŘECHODŮ
                //přidá aktuální stav do fronty
                fronta.Enqueue(aktualni_stav);
                vyskytuje.Add(aktualni_stav);
                // Kept as the two-letter pair name until renaming below.
                string pocatecni_stav_souc = aktualni_stav;

                // Runs at least once because the start pair is queued; pocet_stavu_souc ends as
                // the number of reachable pairs.
                do
                {
                    //vytáhne stav z fronty a uloží ho jako aktuální
                    aktualni_stav = fronta.Dequeue();

                    //nastaví pole na velikost součinové vstupní abecedy
                    string[] vstupni_stavy = new string[pocet_vstupu];

                    //cyklus pro naplnení pole aktuálního stavu
                    for (int k = 0; k < pocet_vstupu; k++)
                    {
                        //složí nový stav z dvojice a předešle ho
                        string novy_stav = prvni.prechodova_tabulka[getPrvni(aktualni_stav), k].ToString() + druhy.prechodova_tabulka[getDruhy(aktualni_stav), k].ToString();

                        //přidá stav do fronty a vyhledávací tabulky
                        if (!vyskytuje.Contains(novy_stav))
                        {
                            fronta.Enqueue(novy_stav);
                            vyskytuje.Add(novy_stav);
                        }

                        //přidá ho do pole aktuálího stavu
                        vstupni_stavy[k] = novy_stav;
                    }


                    //uloží vstupní pole do tabulky na míst podle aktuálího stavu
                    prechodova[getPrvni(aktualni_stav), getDruhy(aktualni_stav)] = vstupni_stavy;


                    //inkrementuje počet stavů
                    pocet_stavu_souc++;

                } while (fronta.Count > 0);



                //PŘEVEDENÍ NA PÍSMENA PŘEDPISU
                //nastaví indexovací proměnnou pro síť písmen před převodem na array
                int indexer = 0;
                //připraví seznam pro koncové stavy
                List<char> koncove_stavy_souc = new List<char>();
                //převezme jednotlivé členy
                List<char> koncove_stavy_prvni = new List<char>(prvni.koncove_stavy);
                // Reachable pairs are renamed in row-major order of their indexes, not in visiting
                // order: if AA, AB and BA are reached they become A, B and C.
                List<char> koncove_stavy_druhy = new List<char>(druhy.koncove_stavy);

                //cyklus pro projítí prvního rozměru
                for (int i = 0; i < prvni.pocet_stavu; i++)
                {
                    //cyklus pro projítí druhého rozměru rozměru
                    for (int j = 0; j < druhy.pocet_stavu; j++)
                    {
                        //pokud prvek není nulový
                        if (prechodova[i, j] != null)
                        {
                            //cyklus pro změnu všech stavů, které odpovídají stavu aktuálnímu
                            for (int k = 0; k < prvni.pocet_stavu; k++)
                            {
                                // Every cell naming pair (i, j) is replaced; a renamed cell holds
                                // one letter and never equals a two-letter name again, so nothing
                                // is renamed twice.
                                for (int l = 0; l < druhy.pocet_stavu; l++)
                                {
                                    //pokud jsou prvky pole neprázdnou
                                    if (prechodova[k, l] != null)
                                    {

                                        //prochází pole vstupu
                                        for (int m = 0; m < pocet_vstupu; m++)
                                        {
                                            //pokud se  pole prozíraného stavuovstupu rovná hledanému stavu
                                            if (prechodova[k, l][m] == getPismeno(i).ToString() + getPismeno(j).ToString())
                                            {
                                                //nastaví se stav na indexovací písmeno
                                                prechodova[k, l][m] = getPismeno(indexer).ToString();
                                            }
                                        }

                                    }
                                }
                            }

                            //aktualizuje se počáteční stav
                            if (pocatecni_stav_souc == getPismeno(i).ToString() + getPismeno(j).ToString())
                            {
                                // Once renamed, the start state is one letter and cannot match a
                                // later pair.
                                pocatecni_stav_souc = getPismeno(indexer).ToString();

                            }

                            //přidá se do pole koncových stavů
                            if (koncove_stavy_prvni.Contains(getPismeno(i)) && koncove_stavy_druhy.Contains(getPismeno(j)))
                            {
                                // A pair is final only when both of its states are final.
                                koncove_stavy_souc.Add(getPismeno(indexer));

                            }

                            //inkrementuje index
                            indexer++;
                        }


                    }



                }

                //nastaví velikost pole na hodnotu počtu stavů
                char[,] pole_souc = new char[pocet_stavu_souc, pocet_vstupu];

                // The second pass uses the same row-major order, so row indexer holds the state
                // named by letter indexer.
                indexer = 0;
                //převezme jednotlivá pole stavu do vrcholové úrovně
                for (int i = 0; i < prvni.pocet_stavu; i++)
                {
                    for (int j = 0; j < druhy.pocet_stavu; j++)
                    {
                        if (prechodova[i, j] != null)
                        {

                            //převezme jednotlivé vstupy
                            for (int k = 0; k < pocet_vstupu; k++)
                            {
                                // Every cell is a single letter by now, so its first character is
                                // the whole name.
                                pole_souc[indexer, k] = prechodova[i, j][k][0];
                            }

                            indexer++;
                        }
                    }
                }

                // pole_souc has one row per reachable pair, so GetLength(0) equals
                // pocet_stavu_souc.
                return new Automat(pole_souc.GetLength(0), pocet_vstupu, pole_souc, pocatecni_stav_souc[0], koncove_stavy_souc.Count, koncove_stavy_souc.ToArray());
            }
            catch (Exception)
            {
                throw new FormatException("Nesprávný formát TI souboru");
            }

        }

        /// <summary>
        /// Uloží DKAR automat do souboru
        /// </summary>
        /// <param name="automat">Objekt Automat, určený k uložení</param>
        /// <param name="soubor">Soubor, do kterého se automat uloží</param>
        public static void UlozAutomat(Automat automat, string soubor)
        {

            // Writes the layout Nacti reads, without comments or blank lines; an existing file is
            // overwritten.
            System.IO.StreamWriter writer = new System.IO.StreamWriter(soubor);

            writer.WriteLine(automat.typ);
            writer.WriteLine(automat.pocet_stavu);
            writer.WriteLine(automat.pocet_vstupu);

            for (int i = 0; i < automat.pocet_stavu; i++)
            {
                for (int j = 0; j < automat.pocet_vstupu; j++)
                {
                    writer.Write(automat.prechodova_tabulka[i, j]);
                    if (j + 1 < automat.pocet_vstupu)
                    { 
                        writer.Write(' ');
                    }
                    
                }
                writer.WriteLine();
            }

            writer.WriteLine(automat.pocatecni_stav);
            // Count and final states share one line, matching the leading-digit parse of item 6.
            writer.Write(automat.pocet_koncovych_stavu);
             for(int j = 0;j<automat.pocet_koncovych_stavu;j++)
            {
                writer.Write(' ');
                writer.Write( automat.koncove_stavy[j]);
            }

             writer.Dispose();
            

        }


        /// <summary>
        /// Maps a state letter to its index: 'C' gives 2.
        /// </summary>
        private static int getPrvni(string stav)
        {
            return stav[0] - 'A';
           
        }

        private static int getDruhy(string stav)
        {
            return stav[1] - 'A';
           
        }

        /// <summary>
        /// Inverse of getPrvni: 2 gives 'C'.
        /// </summary>
        private static char getPismeno(int index)
        {
            return (char)('A' + index);
           
        }

    }

    
}
