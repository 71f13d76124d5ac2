/*
 * Keeps a list of text entries keyed by form prefix plus control name. The entries are loaded from
 * a .lan file and used to relabel WinForms controls, menus and tooltips. Traduzir is the central
 * step. If a key has a non-empty entry, it returns the stored text, except when no file is loaded
 * or the file is pt-br.lan. If the key is missing, it records the control's current text as a new
 * entry. New entries set precisaSalvar, and SalvarLista writes the list back to the file that
 * CarregarLista loaded. CarregarLista also fills English from en-us.lan and, for non-"pt-" files,
 * merges in keys that exist only in pt-br.lan.
 */
using GalteVan.dmp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace GalteVan.PST
{
    public class TraducaoPST : PSTE, IPST<Traducao>
    {
        private const int VERSION = 1;
        Traducao TraducaoAtual;
        /// <summary>
        /// Set by add and cleared only by a successful SalvarLista. Until CarregarLista sets
        /// nomeArquivoLan, it stays true even after a save attempt.
        /// </summary>
        bool precisaSalvar = false;
        List<Traducao> lista;
        /// <summary>
        /// The en-us.lan entries are used only to fill each entry's English field when a list is
        /// loaded.
        /// </summary>
        List<Traducao> ingles;
        string nomeArquivoLan;

        public TraducaoPST()
        {
            lista = new List<Traducao>();
            ingles = new List<Traducao>();
        }

        /// <summary>
        /// Saving from the finalizer goes through SalvarLista, which swallows every exception.
        /// </summary>
        ~TraducaoPST()
        {
            salvaSePrecisa();
        }

        public void salvaSePrecisa()
        {
            if (precisaSalvar)
            {
                SalvarLista();
            }
        }
        /// <summary>
        /// This constructor creates the directory if it is missing. ingles is first set later, in
        /// CarregarLista.
        /// </summary>
        public TraducaoPST(string caminho)
        {
            if (!System.IO.Directory.Exists(caminho))
            {
                System.IO.Directory.CreateDirectory(caminho);
            }
            lista = new List<Traducao>();
            setaCaminho(caminho);
        }
        public bool PrecisaSalvar
        {
            get { return precisaSalvar; }
            set { precisaSalvar = value; }
        }

        public void setaCaminho(string caminho)
        {
            base.setaCaminho<Traducao>(caminho, lista, "traducao");
        }
        public List<Traducao> listar()
        {
            return lista;
        }

        public List<Traducao> listaPorNome(string nome)
        {
            // Substring match on Texto, ordered by Texto. An entry whose Texto is null makes
            // Contains throw.
            return lista.Where(p => p.Texto.Contains(nome)).OrderBy(p => p.Texto).ToList();
        }

        public Traducao listaPorArquivo(string arq)
        {
            // First throws InvalidOperationException when no entry has that file name.
            return lista.Where(p => p._NomeArquivo == arq).First();
        }

        /// <summary>
        /// On an empty list, it returns a fresh Traducao that is not added to the list.
        /// </summary>
        public Traducao getFirst()
        {
            if (lista.Count > 0) return lista[0]; else return new Traducao();
        }

        /// <summary>
        /// Returns null when the key is absent. With duplicate keys, it returns the first one.
        /// </summary>
        public Traducao getItem(string id)
        {
            return lista.Where(p => p.Controle == id).FirstOrDefault();
        }


        public Traducao Criar()
        {
            TraducaoAtual = new Traducao();
            return TraducaoAtual;
        }

        public void add(Traducao trad)
        {
            // Entries with empty or null Texto are never stored, so they never trigger a save.
            if ((trad.Texto ?? "") != "")
            {
                lista.Add(trad);
                precisaSalvar = true;
            }
        }

        public void setaObjeto(Traducao des)
        {
            TraducaoAtual = des;
        }

        public void Salvar(Traducao Traducao)
        {
        }

        /// <summary>
        /// It does nothing until CarregarLista has set nomeArquivoLan. Any failure from the base
        /// save is swallowed and leaves precisaSalvar set.
        /// </summary>
        public void SalvarLista()
        {
            try
            {
                if ((nomeArquivoLan ?? "") != "")
                {
                    base.Salvar(lista, nomeArquivoLan);
                    precisaSalvar = false;
                }
            }
            catch (Exception)
            {
            }
        }

        public Traducao Carregar(string fileName)
        {
            return (Traducao)Carregar(fileName, VERSION);
        }
        /// <summary>
        /// Pending entries are saved to the previous file before nomeArquivoLan and lista are
        /// replaced. A missing file is treated as an empty list.
        /// </summary>
        public void CarregarLista(string filename)
        {
            salvaSePrecisa();
            nomeArquivoLan = filename;
            lista = (List<Traducao>)CarregarLista(filename, VERSION);
            if (lista == null) lista = new List<Traducao>();
            ingles = (List<Traducao>)CarregarLista(Path.GetDirectoryName(filename)+Path.DirectorySeparatorChar+"en-us.lan", VERSION);
            if (ingles == null) ingles = new List<Traducao>();
            // English is copied by matching Controle. For example, the key "frmAbtnOk" gets the
            // Texto of the en-us.lan entry with that same key.
            foreach (Traducao item in lista)
            {
                Traducao txt = ingles.Where(p => p.Controle == item.Controle).FirstOrDefault();
                if (txt != null)
                    item.English = txt.Texto;

            }

            // Only keys absent from the loaded list are added, so translated entries are never
            // overwritten by their pt-br.lan versions.
            if (!filename.ToLower().Contains("pt-"))
            {
                string arq = Path.GetDirectoryName(filename)+Path.DirectorySeparatorChar+"pt-br.lan";
                if (File.Exists(arq))
                {
                    List<Traducao> listaPor = (List<Traducao>)CarregarLista(arq, VERSION);
                    foreach (Traducao item in listaPor ?? new List<Traducao>())
                    {
                        Traducao txt = lista.Where(p => p.Controle == item.Controle).FirstOrDefault();
                        if (txt == null)
                            lista.Add(item);
                    }
                }
            }
        }

        public string Traduzir(string nomeControle, string texto, string descricao, string prefixoForm)
        {
            Traducao traducao = this.getItem(prefixoForm + nomeControle);
            if (traducao == null)
            {
                traducao = new Traducao();
                traducao.Controle = prefixoForm + nomeControle;
                traducao.Texto = texto;
                // Portugues keeps the description when one is given, otherwise the original text.
                if ((descricao ?? "") != "") traducao.Portugues = descricao; else traducao.Portugues = texto;
                if ((traducao.Texto ?? "") != "")
                {
                    this.add(traducao);
                }
            }
            else
                if ((traducao.Texto ?? "") != "" && nomeArquivoLan!=null && !nomeArquivoLan.ToLower().EndsWith("pt-br.lan")) return traducao.Texto;
            return texto;
        }

        /// <summary>
        /// Top-level items and their drop-down trees are handled, but only the first level of the
        /// context menu. Each item's current text serves as both text and description.
        /// </summary>
        public void Traduzir(MenuStrip menu, string prefixoForm)
        {
            foreach (ToolStripItem item in menu.Items)
            {
                item.Text = Traduzir(item.Name, item.Text, item.Text, prefixoForm);
                traduzirSubMenu(item, prefixoForm);
            }
            if (menu.ContextMenuStrip != null)
                foreach (ToolStripItem item in menu.ContextMenuStrip.Items)
                {
                    item.Text = Traduzir(item.Name, item.Text, item.Text, prefixoForm);
                }
        }
        private void traduzirSubMenu(ToolStripItem item, string prefixoForm)
        {
            // Separators and items that are not ToolStripMenuItem have no drop-downs to walk.
            if (item.GetType().ToString().EndsWith("ToolStripSeparator")) return;
            if (!(item is ToolStripMenuItem)) return;
            foreach (ToolStripItem filho in (item as ToolStripMenuItem).DropDownItems)
            {
                // A failure on one child is swallowed, so its siblings are still processed.
                try
                {
                    filho.Text = Traduzir(filho.Name, filho.Text, filho.Text, prefixoForm);
                    traduzirSubMenu(filho, prefixoForm);
                }catch(Exception ex)
                { 
                }
            }
        }

        public void Traduzir(System.Windows.Forms.Control.ControlCollection controles, ToolTip tool, string prefixoForm)
        {
            // Returns early when no file is loaded or the loaded file is pt-br.lan, so controls
            // keep their designer text in those cases.
            if ((nomeArquivoLan ?? "") == "" || nomeArquivoLan.ToLower().EndsWith("pt-br.lan")) return;
            try
            {
                // The title is handled only when the parent's direct base type is Form. Traduzir
                // prefixes the key again, so the prefix "frmA" stores the title under
                // "frmAfrmA.Titulo".
                if (controles.Count > 0 && controles[0].Parent.GetType().BaseType.ToString().EndsWith("Forms.Form"))
                {
                    (controles[0].Parent as Form).Text = Traduzir(prefixoForm + ".Titulo", controles[0].Parent.Text, "", prefixoForm);
                }
            }
            catch (Exception ex) { }
            foreach (Control control in controles)
            {

                string txt=prefixoForm + control.Name;
                Traducao item = getItem(txt);
                // Forcing a miss for menuStrip1 keys sends that control through the MenuStrip
                // branch on every pass.
                if (txt.Contains("menuStrip1")) item = null;
                if (item == null)
                {
                    try
                    {
                        item = new Traducao();
                        item.Controle = txt;
                        // Only the listed text-bearing types capture Text. In the default branch
                        // Texto stays null, so add skips the entry.
                        switch (control.GetType().Name)
                        {
                            case "GroupBox":
                            case "Label":
                            case "RadLabel":
                            case "RadButton":
                            case "TextBox":
                            case "CheckBox":
                            case "Button":
                                item.Texto = getProp(control, "Text");
                                item.Portugues = item.Texto;
                                break;
                            case "MenuStrip":
                                Traduzir(control as MenuStrip, prefixoForm);
                                break;
                            case "Panel":
                            case "RadTrackBar":
                            case "PictureBox":
                                break;
                            default:
                                item.Portugues = item.Texto;
                                break;
                        }
                        if ((item.Texto ?? "") != "")
                        {
                            this.add(item);
                        }
                    }catch(Exception ex)
                    { 
                    }
                }
                else
                    if ((item.Texto ?? "") != "")
                {
                    // Reflection writes Text, so any control type with a Text property receives
                    // the stored value.
                    setProp(control, "Text", item.Texto);
                }

                // Recursing after the parent is handled means children are translated depth-first,
                // with the same prefix.
                if (control.Controls != null) Traduzir(control.Controls, tool, prefixoForm);

                try
                {

                    String dica = tool == null ? "" : tool.GetToolTip(control);
                    // Tooltip keys become prefixoForm + control name + ".ttp" once Traduzir adds
                    // the prefix.
                    if ((dica ?? "") != "" ) tool.SetToolTip(control, Traduzir(control.Name + ".ttp", dica, dica, prefixoForm));
                }
                catch (Exception ex) { }
            }
        }
        public string getProp(object obj, string nomeProp)
        {
            PropertyInfo prop = obj.GetType().GetProperty(nomeProp);
            object propVal = prop.GetValue(obj, null);
            // A null property value is returned as an empty string.
            return propVal?.ToString()??"";
        }
        public void setProp(object obj, string nomeProp, object valor)
        {
            PropertyInfo prop = obj.GetType().GetProperty(nomeProp);
            prop.SetValue(obj, valor, null);
        }
    }
}
