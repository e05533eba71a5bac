/*
 * Loads, validates, multiplies and saves automata stored in a line-based text format. The format
 * is a '.ti' line, a '.'-prefixed name, '>>>', offer lines 'name number', '<<<', then rule lines
 * headed by a state name. The file constructor turns the text into Nabidka entries and Pravidla
 * groups, and OverAutomat checks a file's layout without building anything. NasobAutomat pairs
 * every offer of one automaton with every offer of the other and builds combined rule strings.
 * UlozAutomat writes the same layout back, with a null Vsebe written as -1 so that loading turns
 * it into null again.
 */
using System.Collections.Generic;
using TI.Utils;
using System;


namespace TI
{
    /// <summary>
    /// Holds an automaton as a name, an offer list and rule groups; NasobAutomat pairs index i of
    /// Nabidka with index i of Pravidla, so both lists are expected to follow the same state order.
    /// </summary>
    public class Automat
    {
        public string Nazev { get; set; }
        public List<ZapisNabidky> Nabidka { get; set; }
        /// <summary>
        /// Rule lines grouped by the state name that starts each line; stays null until a line
        /// after the '&lt;' line is read.
        /// </summary>
        public List<ZapisPravidel> Pravidla { get; set; }

        /// <summary>
        /// Leaves all three properties null; NasobAutomat assigns new lists right after calling
        /// this.
        /// </summary>
        public Automat()
        {
            // zrusime atributy; je treba vytvorit nova pole
            Nazev = null;
            Nabidka = null;
            Pravidla = null;
        }

        /// <summary>
        /// Copies references, not lists: the new object and A share the same Nabidka and Pravidla,
        /// so adding to one shows in the other.
        /// </summary>
        public Automat(Automat A)
        {
            // provedeme kopii atributu
            Nazev = A.Nazev;
            Nabidka = A.Nabidka;
            Pravidla = A.Pravidla;
        }

        /// <summary>
        /// Builds the object in one pass over the lines returned by TI_Lib.OpenFile; a null result
        /// raises ERR_File. The second line minus its first character becomes the name, e.g.
        /// '.parity' gives 'parity'.
        /// </summary>
        public Automat(string fileName)
        {
            TextContent content;
            List<string> input;

            // nacteme soubor do pameti
            content = TI_Lib.OpenFile(fileName);
            // je soubor platny?
            if (content == null) throw new ERR_File();

            // vyzobneme nazev automatu
            Nazev = content.Data[1].Substring(1);

            // najdeme "==="
            input = new List<string>(content.Data);
            // After dropping the first two lines, '>>>' must come first; the loop then skips it
            // because it starts with '>'.
            input.RemoveRange(0, 2); // vyhodime ".ti" a ".jmeno"
            if (input[0] != ">>>")
                throw new ERR_File();

            // obstaravame nabidku automatu
            Nabidka = new List<ZapisNabidky>();
            // Moves to 1 on the first line starting with '<' and never goes back to 0.
            int sekce = 0; // kam dal ukazujeme:
                          // 0 = nabidka, 1 = pravidla
            // precteme jednotlive radky:
            foreach (string line in input)
            {
                // In section 1 each line not starting with '#' is split at its first space: the
                // head names a state and the tail is appended to that state's ZapisPravidel, which
                // keeps its place in Pravidla, while an unseen head appends a new group. E.g. 'A x
                // B', 'B y A', 'A z C' give A: ['x B', 'z C'], B: ['y A'].
                switch (sekce)
                {
                    // pouze nabidka
                    case 0:
                        // Lines starting with '>', '<' or '#' are markers or comments, not offers;
                        // an empty line makes line[0] throw IndexOutOfRangeException.
                        if ((line[0] != '>') && (line[0] != '<') && (line[0] != '#'))
                        {
                            // link
                            int pozVN = line.IndexOf(' ');
                            // A line without a space has no value part and is rejected.
                            if (pozVN < 0)
                                throw new ERR_File();

                            // Name is everything before the first space and the value everything
                            // after it, e.g. 'q0 2' gives 'q0' and 2; a negative value such as -1
                            // becomes a null Vsebe.
                            string n = (line.Substring(0, pozVN)).Trim();
                            int v = int.Parse(line.Substring(pozVN + 1));

                            ZapisNabidky z = new ZapisNabidky
                            {
                                Nazev = n,
                                Vsebe = v < 0 ? (int?)null : v
                            };

                            Nabidka.Add(z);
                        }
                        else
                            // stoupneme na dalsi polozku
                            if (line[0] == '<')
                            sekce++;
                        break;
                    // pouze pravidla
                    case 1:
                        /**
                         * Pokud je predlozenych vice pravidel:
                         * Vytvorime seznam pravidel, pri zmene pravidla 
                         * (tj. zmena zacatku radku) pravidlo vezmeme a vlozime jej do seznamu,
                         * pote vytvorime nove neprazdne pravidlo, ktere plnime dale.
                         * 
                         * Jelikoz pravidla nemusi byt v souboru serazena jedno za druhym,
                         * budeme seznam postupne plnit podle toho, jak jsou zleva serazena.
                         */
                        if (Pravidla == null)
                            Pravidla = new List<ZapisPravidel>();
                        // odchytavame pravidlo i kdyz nasleduje zleva :)
                        int zaciname, kde = zaciname = Pravidla.FindIndex(ElementBezPravidel) + 1;
                        // je to vubec zapis pravidel? vadi nam # ...
                        if (line[0] != '#')
                        {
                            // kde zapsat? fuj, tady to neumim najit
                            if (kde < 0)
                                kde = 0;

                            // nasli jsme stav, kam zapsat?
                            if (Pravidla.Exists(x => x.NazevVeZleva == line.Substring(0, line.IndexOf(' '))))
                            {
                                // jo? Tak se vejdi do pravidla
                                ZapisPravidel pom = Pravidla.Find(x => x.NazevVeZleva == line.Substring(0, line.IndexOf(' ')));
                                // odstran to z listu
                                Pravidla.RemoveAt(zaciname = Pravidla.IndexOf(pom));
                                // vytvor mi nove
                                pom.Radky.Add(line.Substring((line.IndexOf(' ') + 1)));
                                // a vratime ho na jeho misto v seznamu
                                Pravidla.Insert(zaciname, pom);
                            }
                            else
                            {
                                // nenasli jsme? no nic - vytvorime si tedy novy pravidlovy zapis
                                ZapisPravidel tmp = new ZapisPravidel
                                {
                                    NazevVeZleva = line.Substring(0, line.IndexOf(' '))
                                };
                                // ale chybi stav, musime doplnit!
                                tmp.Radky.Add(line.Substring((line.IndexOf(' ') + 1)));

                                // a pridame ho na konec, aby pravidla sla v poradi souboru
                                Pravidla.Add(tmp);
                            }
                        }
                        // A rule line without a space makes IndexOf return -1, so Substring throws
                        // ArgumentOutOfRangeException, which this constructor does not catch.
                        break;
                }
            }
        }

        /// <summary>
        /// Sums the rule lines over all states; throws NullReferenceException while Pravidla is
        /// still null, as after loading a file with nothing after the '&lt;' line.
        /// </summary>
        public int PocetPrechodu
        {
            get
            {
                int sum = 0;
                foreach (ZapisPravidel z in Pravidla)
                    sum += z.Radky.Count;
                return sum;
            }
        }

        /// <summary>
        /// Predicate for FindIndex: matches a group whose state name is the empty string.
        /// </summary>
        private static bool ElementBezPravidel(ZapisPravidel l)
        {
            if (l.NazevVeZleva == "")
                return true;
            return false;
        }
        /// <summary>
        /// Builds one offer and one rule group for each pair (i, j) of offers, i-major, so inputs
        /// with 2 and 3 offers give 6 of each. Pravidla[i] is taken as the group of Nabidka[i], so
        /// each input's Pravidla needs at least as many entries as its Nabidka.
        /// </summary>
        public static Automat NasobAutomat(Automat automat1, Automat automat2)
        {
            Automat result = new Automat();

            // Result name joins both names with '-', e.g. 'x' and 'y' give 'x-y'; offer names are
            // joined the same way.
            result.Nazev = automat1.Nazev + "-" + automat2.Nazev;
            result.Nabidka = new List<ZapisNabidky>();
            result.Pravidla = new List<ZapisPravidel>();
            

            for (int i = 0; i < automat1.Nabidka.Count; i++)
            {
                for(int j = 0; j < automat2.Nabidka.Count; j++)
                {   
                    // Offer and rule group are added together, so Count - 1 addresses the current
                    // pair in both lists.
                    result.Nabidka.Add(new ZapisNabidky());
                    result.Pravidla.Add(new ZapisPravidel());
                    
                    result.Nabidka[result.Nabidka.Count - 1].Nazev = automat1.Nabidka[i].Nazev + "-" + automat2.Nabidka[j].Nazev;
                    result.Pravidla[result.Pravidla.Count - 1].NazevVeZleva = result.Nabidka[result.Nabidka.Count-1].Nazev;
                    // The pair's Vsebe is the sum when both offers have one, e.g. 1 and 2 give 3;
                    // otherwise the one that exists; with neither, the value of a freshly created
                    // ZapisNabidky stays.
                    if(automat1.Nabidka[i].Vsebe.HasValue && automat2.Nabidka[j].Vsebe.HasValue)
                    {
                        result.Nabidka[result.Nabidka.Count - 1].Vsebe = automat1.Nabidka[i].Vsebe.Value + automat2.Nabidka[j].Vsebe.Value;
                    }
                    else if (automat1.Nabidka[i].Vsebe.HasValue)
                    {
                        result.Nabidka[result.Nabidka.Count - 1].Vsebe = automat1.Nabidka[i].Vsebe.Value;
                    }
                    else if(automat2.Nabidka[j].Vsebe.HasValue)
                    {
                        result.Nabidka[result.Nabidka.Count - 1].Vsebe = automat2.Nabidka[j].Vsebe.Value;
                    }


                    // Crosses every rule line of state i with every rule line of state j, giving
                    // |Radky i| × |Radky j| lines here plus |Radky j| from the next loop. Lines
                    // are split on single spaces, and the first offer's Vsebe indexes the first
                    // line's words, so it must be below their count.
                    foreach (string pravidlo1 in automat1.Pravidla[i].Radky)
                    {
                        foreach (string pravidlo2 in automat2.Pravidla[j].Radky)
                        {
                            string[] casti1 = pravidlo1.Split(' ');
                            string[] casti2 = pravidlo2.Split(' ');

                            if (automat1.Nabidka[i].Vsebe.HasValue)
                            {
                                if (casti2.Length == 3)
                                {
                                    // With Vsebe 1, 'p s q' and 'r t u' give 'p-r s t-u': first
                                    // words joined, word 1 of the first line, then the second
                                    // line's words 1 and 2 joined.
                                    result.Pravidla[result.Pravidla.Count - 1].Radky.Add(casti1[0] + "-" + casti2[0] + " " + casti1[automat1.Nabidka[i].Vsebe.Value] + " " + casti2[1] + "-" + casti2[2]);
                                }
                                else
                                {
                                    // When the second line does not have exactly three words, only
                                    // its word 1 follows, e.g. 'p s q' and 'r t' give 'p-r s t'.
                                    result.Pravidla[result.Pravidla.Count - 1].Radky.Add(casti1[0] + "-" + casti2[0] + " " + casti1[automat1.Nabidka[i].Vsebe.Value] + " " + casti2[1]);
                                }
                            }
                            else
                            {
                                // Without Vsebe no middle word is taken: 'p s q' and 'r t u' give
                                // 'p-r p-u'.
                                if (casti2.Length == 3)
                                {
                                    result.Pravidla[result.Pravidla.Count - 1].Radky.Add(casti1[0] + "-" + casti2[0] + " " + casti1[0] + "-" + casti2[2]);
                                }
                                else
                                {
                                    // E.g. 'p s q' and 'r t' give 'p-r p'.
                                    result.Pravidla[result.Pravidla.Count - 1].Radky.Add(casti1[0] + "-" + casti2[0] + " " + casti1[0]);
                                }
                            }
                        }
                    }


                    // Adds one line per rule line of the second automaton alone, headed by the
                    // pair's own name instead of joined first words.
                    foreach(string pravidlo2 in automat2.Pravidla[j].Radky)
                    {
                        string[] casti2 = pravidlo2.Split(' ');


                        if (automat2.Nabidka[j].Vsebe.HasValue)
                        {
                            if(casti2.Length == 3)
                            {
                                // With pair name 'a-b', Vsebe 1 and 'r t u' this gives 'a-b t
                                // t-u'.
                                result.Pravidla[result.Pravidla.Count - 1].Radky.Add(result.Pravidla[result.Pravidla.Count-1].NazevVeZleva + " "+ casti2[automat2.Nabidka[j].Vsebe.Value] + " "+ casti2[1] + "-" + casti2[2]);
                            }
                            else
                            {
                                result.Pravidla[result.Pravidla.Count-1].Radky.Add(result.Pravidla[result.Pravidla.Count-1].NazevVeZleva + " " + casti2[automat2.Nabidka[j].Vsebe.Value] + " " + casti2[1]);
                            }
                        }
                        else
                        {

                            if(casti2.Length == 3)
                            {
                                // Without Vsebe, 'r t u' gives 'a-b a-b-u'.
                                result.Pravidla[result.Pravidla.Count-1].Radky.Add(result.Pravidla[result.Pravidla.Count-1].NazevVeZleva + " " + result.Pravidla[result.Pravidla.Count-1].NazevVeZleva + "-" + casti2[2]);
                            }
                            else
                            {
                                // Gives the pair name twice, e.g. 'a-b a-b'.
                                result.Pravidla[result.Pravidla.Count-1].Radky.Add( result.Pravidla[result.Pravidla.Count-1].NazevVeZleva + " " + result.Pravidla[result.Pravidla.Count - 1].NazevVeZleva);
                            }
                        }


                    }



                }

            }






            return result;
        }
        /// <summary>
        /// Writes the layout the file constructor reads: header, name, '&gt;&gt;&gt;', offers,
        /// '&lt;&lt;&lt;', then each rule line prefixed by its group's state name, so reloading
        /// regroups the lines by that name. The using block closes the file even when a write
        /// throws.
        /// </summary>
        public static void UlozAutomat(Automat A, string fileName)
        {
            // test of correct fileName
            if ((fileName == null) || (fileName == ""))
                throw new ERR_File_no_name();
            else
            {
                // create save file
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName))
                {
                    sw.WriteLine(".ti");
                    sw.WriteLine(".{0}", A.Nazev);
                    sw.WriteLine(">>>");

                    // write bidding part to save file
                    foreach(ZapisNabidky n in A.Nabidka)
                    {
                        // A null Vsebe is written as -1, which the loader turns back into null.
                        sw.WriteLine("{0} {1}", n.Nazev, (n.Vsebe == null ? -1 : (n.Vsebe)));
                    }

                    sw.WriteLine("<<<");

                    // write rules part to save file
                    foreach(ZapisPravidel r in A.Pravidla)
                    {
                        foreach(string s in r.Radky)
                        {
                            sw.WriteLine("{0} {1}", r.NazevVeZleva, s);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks structure only and jumps to end_of_file with false on the first mismatch; a
        /// missing file is not reported as false but throws ERR_File_no_exist. The goto leaves the
        /// using block, so the reader is disposed on every path.
        /// </summary>
        public static bool OverAutomat(string fileName)
        {
            // test existence souboru na fileName
            if (!System.IO.File.Exists(fileName))
                throw new ERR_File_no_exist();
            else
            {
                // file exist

                char[] delimiterChars = { '.', ' ', '>', '<', '#' };
                // Set to true only after every check below has passed.
                bool correct = false;
                // create of object stream reader
                using (System.IO.StreamReader reader = new System.IO.StreamReader(fileName))
                {


                    // test valid start of file
                    // test of correct signature .ti
                    string line = reader.ReadLine();
                    if (line != ".ti")
                        goto end_of_file;

                    // test nazev automatu
                    line = reader.ReadLine();
                    // The name line must start with '.'; an empty line makes line[0] throw.
                    if (line == null || line[0] != '.')
                        goto end_of_file;

                    // test vystupni symboly
                    line = reader.ReadLine();
                    if(line != ">>>")
                        goto end_of_file;

                    // Offered state names in file order; rule lines are checked against this list.
                    List<string> listStav = new List<string>();

                    while (true)
                    {
                        line = reader.ReadLine();
                        // Reaching the end before '<<<' fails the file.
                        if (line == null)
                            goto end_of_file;

                        if(line == "<<<")
                        {
                            break;
                        }
                        else
                        {
                            // test vstup after line
                            string[] words = line.Split(delimiterChars);

                            // Splitting on '.', space, '>', '<' and '#' must give exactly a name
                            // and a number: 'q0 -1' passes because '-' is no delimiter, while 'q.0
                            // 1' gives three words and fails.
                            if (words.Length != 2)
                               goto end_of_file;

                            // With exactly two words the body runs once, for i = 0.
                            for (int i = 0; i < words.Length; i+=2)
                            {
                                int result;
                                bool n = int.TryParse(words[i + 1], out result);

                                if (n == false)
                                    goto end_of_file;

                                listStav.Add(words[i]);
                            }
                        }
                    }

                    int pocetStavu = listStav.Count;

                    // test pravidla
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] words = line.Split(delimiterChars);

                        // Each rule line must split into the number of offered states plus two
                        // words, e.g. 5 words for 3 states; an empty line gives one empty word and
                        // fails here.
                        if (words.Length != pocetStavu + 2)
                            goto end_of_file;
                        

                        string stav = words[0];
                        if(! listStav.Contains(stav))
                           goto end_of_file;

                        // Every word, including the first, must be an offered state name, so a
                        // number or any other symbol on a rule line fails the file.
                        foreach (string s in words)
                        {
                            if (!listStav.Contains(s))
                                goto end_of_file;
                        }
                    }
                }

                correct = true;

            end_of_file:
                return correct;
            }

        }
    }
}
