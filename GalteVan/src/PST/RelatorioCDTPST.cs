/*
 * Manages report files: setaCaminho loads every file with the given extension in a folder into
 * lista, and Carregar reads one file, drops null drawings, defaults the size to 210 by 297,
 * attaches a thumbnail, rewrites image paths and renumbers drawing ids. Carregar and carregaSubs
 * call each other to fill sub-report drawings, sharing pastaPaciente and the carregando stack that
 * stops a report from loading one of its ancestors. Salvar writes the binary file and, unless
 * AppID is "40", an XML copy without pincel drawings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteVan.dmp;
using System.IO;
using System.Drawing;
namespace GalteVan.PST
{
    public class RelatorioCDTPST : PSTE , IPST<RelatorioTORTEZA>
    {
        private const int VERSION = 1;
        RelatorioTORTEZA RelatorioAtual = null;
        List<RelatorioTORTEZA> lista = null;
        /// <summary>
        /// Folder put in place of "[paciente]"; each Carregar(fileName, pasta) call overwrites it,
        /// and nested sub-report loads pass the same value down.
        /// </summary>
        string pastaPaciente;
        // The report files being loaded, from the outermost down; a sub-report naming one of them
        // is left empty.
        List<string> carregando = new List<string>();


        public RelatorioCDTPST()
        {
            lista = new List<RelatorioTORTEZA>();

        }

        public RelatorioCDTPST(string caminho)
        {
            lista = new List<RelatorioTORTEZA>();
            setaCaminho(caminho);
        }

        /// <summary>
        /// Running id counter kept across every geraIDs call on this instance, sub-reports
        /// included, so new ids keep growing from one report to the next.
        /// </summary>
        int countDesenhos = 0;
        public void setaCaminho(string caminho)
        {
            setaCaminho(caminho, "rel");
        }

        public void setaCaminho(string caminho,string extensao)
        {
            defCaminho<RelatorioTORTEZA>(caminho);

            DirectoryInfo di = new DirectoryInfo(caminho);
            // A missing folder makes GetFiles throw, outside the per-file try.
            FileInfo[] files = di.GetFiles("*."+extensao);

            foreach (FileInfo fi in files)
            {
                try
                {
                    RelatorioTORTEZA rel;
                    // A file that fails to load is skipped silently by the empty catch; one that
                    // loads keeps the folder-plus-name path set on the next line.
                    rel = Carregar(caminho + Path.DirectorySeparatorChar + fi.Name);
                    rel._NomeArquivo = caminho + Path.DirectorySeparatorChar + fi.Name;
                    lista.Add(rel);
                    // Sizes are defaulted here as well because Carregar's fallback path does not
                    // default them.
                    if(rel.Largura==0)rel.Largura =210;
                    if (rel.Altura == 0) rel.Altura=297;
                }
                catch (Exception)
                {
                }
            }

        }

        public List<RelatorioTORTEZA> listar()
        {
            return lista;
        }

        public List<RelatorioTORTEZA> listaPorNome(string nome)
        {
            return lista.Where(p=>p.Nome.Contains(nome)).OrderBy(p=>p.Nome).ToList();
        }
        public RelatorioTORTEZA getNome(string nome)
        {
            // The match is a case-insensitive suffix test; the first report in load order wins,
            // and null is returned when none match.
            return lista.Where(p => p.Nome.ToLower().EndsWith(nome.ToLower())).FirstOrDefault();
        }

        public List<RelatorioTORTEZA> listaPorGrupo(int idgrp)
        {
            // Group 0 means all reports, sorted by group and then by name.
            if(idgrp==0)
                return lista.OrderBy(p => p.IdGrupo).ThenBy(p => p.Nome).ToList();
      
            return lista.Where(p => p.IdGrupo == idgrp).OrderBy(p => p.Nome).ToList();
        }

        public RelatorioTORTEZA listaPorArquivo(string arq)
        {
            // First throws InvalidOperationException when no report has this file name.
            return lista.Where(p => p._NomeArquivo == arq).First();
        }

        public RelatorioTORTEZA getFirst()
        {
            if(lista.Count>0)
                return lista[0];
            else
                return new RelatorioTORTEZA();
        }

        public RelatorioTORTEZA Criar()
        {
            RelatorioAtual = new RelatorioTORTEZA();
            return RelatorioAtual;
        }

        public void setaObjeto(RelatorioTORTEZA des)
        {
            RelatorioAtual = des;
        }

        public void Salvar(RelatorioTORTEZA Relatorio)
        {
            if ((Relatorio._NomeArquivo??"")=="")
                Relatorio._NomeArquivo = "[dados]/" + Relatorio.Nome + ".rel";
            Salvar(Relatorio, Relatorio._NomeArquivo);

            // The XML copy is written without the pincel drawings; the binary file was already saved
            // with them, and the caller's report gets them back afterwards.
            if (Configuracoes.ativo.AppID != "40")
            {
                List<Desenho> desenhos = Relatorio.Desenhos;
                Relatorio.Desenhos = Relatorio.Desenhos.Where(d => d.Tipo != TipoDesenho.pincel).ToList();
                SalvarXML(Relatorio, Relatorio._NomeArquivo + ".xml");
                Relatorio.Desenhos = desenhos;
            }
        }



        /// <summary>
        /// The parent's full path stays in carregando only while its own sub-reports load, so only
        /// ancestors are blocked and the same sub-report may appear under several parents.
        /// </summary>
        public void carregaSubs(string relPai, RelatorioTORTEZA pai)
        {
            string pastaPai = Path.GetDirectoryName(relPai) + "/";
            carregando.Add(Path.GetFullPath(relPai));

            foreach (Desenho des in pai.Desenhos)
            {
                if (des.Tipo == TipoDesenho.subrelatorio)
                {
                    RelatorioTORTEZA sub = new RelatorioTORTEZA();
                    string arq = des.Texto??"";
                    if (arq.Contains("["))
                    {
                        // The text is lowercased before each Replace, so the patient folder
                        // inserted first is lowercased too, while CaminhoDados is inserted as
                        // given, e.g. "[TORTEZA]Mod/Base" becomes CaminhoDados + "/mod/base.rel".
                        arq = arq.ToLower().Replace("[paciente]", pastaPaciente);
                        arq = arq.ToLower().Replace("[torteza]", Configuracoes.ativo.CaminhoDados + "/");

                        if (!arq.ToLower().EndsWith(".rel")
                            && !arq.ToLower().EndsWith(".pla")
                            && !arq.ToLower().EndsWith(".pt")
                            ) 
                        arq += ".rel";

                        // When the data-folder path does not exist, the raw text is tried again
                        // with pastaTORTEZA in place of "[torteza]"; "[paciente]" is not replaced on this
                        // second try.
                        if (!File.Exists(arq))
                        {
                            arq = (des.Texto ?? "");
                            arq = arq.ToLower().Replace("[torteza]", Funcoes.pastaTORTEZA.ToLower() + "/");

                            if (!arq.ToLower().EndsWith(".rel")
                                && !arq.ToLower().EndsWith(".pla")
                                && !arq.ToLower().EndsWith(".pt")
                                ) 

                                arq += ".rel";
                        }
                    }
                    else
                    if (!arq.Contains(Path.DirectorySeparatorChar))
                    {
                        // A bare name with no placeholder and no separator is read as a sibling of
                        // the parent, e.g. parent "/r/a.rel" and text "cab" give "/r/cab.rel"; a
                        // text holding a separator is used as given.
                        arq = pastaPai + des.Texto + ".rel";
                    }

                    // A missing sub-report, or one that refers back to a report being loaded, leaves an
                    // empty RelatorioTORTEZA, so the drawing gets the empty report's drawings.
                    if (File.Exists(arq) && !carregando.Contains(Path.GetFullPath(arq), StringComparer.OrdinalIgnoreCase))
                    {
                        // This nested Carregar runs carregaSubs on the sub-report in turn, so
                        // sub-reports resolve to any depth until a file is missing or already on
                        // the stack.
                        sub = Carregar(arq, pastaPaciente);
                    }

                    des.setSubs(sub.Desenhos);
                }
            }
            carregando.Remove(Path.GetFullPath(relPai));
        }

        public void setPastaPaciente(string pasta)
        {
            pastaPaciente = pasta;
        }

        public RelatorioTORTEZA Carregar(string fileName)
        {
            // The patient folder is empty here, so "[paciente]" in sub-report paths is replaced
            // with nothing.
            return Carregar(fileName, "");
        }
        public RelatorioTORTEZA Carregar(string fileName, string pastaPaciente)
        {

            this.pastaPaciente = pastaPaciente;
            // The base loader is given the full path; a null result turns into a new, empty report
            // with no file name.
            var ret = Carregar(Path.GetFullPath(fileName), VERSION);

            if (ret == null)
                return new RelatorioTORTEZA();

            try
            {
                bool achou = false;
                // When the object is not a RelatorioTORTEZA, rel1 is null and the empty catch
                // swallows the error; the cast below then fails and the fallback path runs.
                RelatorioTORTEZA rel1 = ret as RelatorioTORTEZA;
                if (rel1.Desenhos != null)
                {
                    // Walking backwards lets RemoveAt run without shifting entries that are still
                    // to be checked.
                    for (int i = rel1.Desenhos.Count - 1; i >= 0; i--)
                    {
                        if (rel1.Desenhos.ElementAt(i) == null)
                        {
                            rel1.Desenhos.RemoveAt(i);
                            achou = true;
                        }
                    }
                    if (achou)
                    {
                        // The report is saved again right away, under the file it was read from, so
                        // the null entries are also removed from the file.
                        rel1._NomeArquivo = Path.GetFullPath(fileName);
                        Salvar(rel1);
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {
                RelatorioTORTEZA dados = (RelatorioTORTEZA)ret;
                // Zero sizes default to 210 wide and 297 high.
                if (dados.Largura == 0) dados.Largura = 210;
                if (dados.Altura == 0) dados.Altura = 297;

                dados._NomeArquivo = Path.GetFullPath(fileName);
                if (dados.Icone == null) // set thumbnail
                {
                    // The thumbnail is the report path, lowercased, with ".rel" replaced by
                    // ".jpg", e.g. "Rel/Exame.rel" gives "rel/exame.jpg".
                    string arqIcone = fileName.ToLower().Replace(".rel", ".jpg");

                    if (File.Exists(arqIcone))
                        dados.Icone = new Bitmap(arqIcone);
                }

                // Sub-reports are filled before the image paths are rewritten and before ids are
                // renumbered.
                carregaSubs(fileName, dados);
                foreach (Desenho d in dados.Desenhos.Where(p => p.Tipo == TipoDesenho.imagem).ToList())
                {
                    // Image paths under that fixed folder become relative to the patient folder
                    // and are lowercased, e.g. "C:\Torteza\Imagens\Base\foto.jpg" gives
                    // "[paciente]foto.jpg".
                    if (d.Texto !=null && d.Texto.ToLower().Contains("c:\\torteza\\imagens\\base\\"))
                    {
                        d.Texto = d.Texto.ToLower().Replace("c:\\torteza\\imagens\\base\\", "[paciente]");
                    }
                }
                return geraIDs(dados);
            }
            catch (Exception ex)
            {
                // Fallback when the loaded object is not a usable RelatorioTORTEZA: its fields are
                // mapped onto a new report. Here sizes are not defaulted and the file name is not
                // set.
                RelatorioTORTEZA ns = new RelatorioTORTEZA();
                try
                {
                    Funcoes.Mapear(ns, ret);
                    carregaSubs(fileName, ns);
                }
                catch { }
                // Null drawings are filtered here because the cleanup above did not remove them on
                // this path.
                foreach (Desenho d in ns.Desenhos.Where(p => p != null && p.Tipo == TipoDesenho.imagem).ToList())
                {
                    if (d.Texto != null && d.Texto.ToLower().Contains("c:\\torteza\\imagens\\base\\"))
                    {
                        d.Texto = d.Texto.ToLower().Replace("c:\\torteza\\imagens\\base\\", "[paciente]");
                    }
                }
                return geraIDs(ns);
            }



        }

        public RelatorioTORTEZA geraIDs(RelatorioTORTEZA rel)
        {

            // DiagX apps keep drawing ids exactly as loaded.
            if (Configuracoes.ativo.PrefixoAPP == "DiagX")
            {
                return rel;
            }
            try
            {
                List<Desenho> jaCarregou = new List<Desenho>();
                // Max throws on an empty list, so a report with no drawings comes back unchanged;
                // otherwise the counter grows by the highest id plus one, e.g. from 0 with a
                // highest id of 5 it becomes 6.
                int proximoId = rel.Desenhos.Max(d => d.Id) + 1;
                countDesenhos = countDesenhos + proximoId;
                foreach (Desenho des in rel.Desenhos)
                {
                    // The first drawing with a given id keeps it, while zeros and later duplicates
                    // get the next counter values; as long as ids are not negative, the counter
                    // starts above the report's highest id, so a new id cannot clash with an
                    // existing one.
                    if (des.Id == 0 || jaCarregou.Any(d => d.Id == des.Id))
                        des.Id = countDesenhos++;
                    else
                        jaCarregou.Add(des);
                }
            }
            catch (Exception)
            {
            }

            return rel;
        }
    }


}
