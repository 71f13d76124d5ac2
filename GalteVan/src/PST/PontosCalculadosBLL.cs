/*
 * Reads a table of calculated points from an XML file into PontoCalculado entries keyed "P" plus
 * the point code, and computes a point's position from points already placed in a Graficos object.
 * setGraficos must be called before CalculaPonto, which gives up with (0,0) when a point refers to
 * itself or to a point that has no position yet. Only the "X(P1)" type produces a position; every
 * other type returns (0,0).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalteVan.dmp;
using System.Data;
using System.Drawing;

namespace GalteVan.PST
{
public class PontosCalculadosBLL
{
    Graficos gr = null;
    DataTable tabela;
    List<PontoCalculado> lista = null;
    public PontosCalculadosBLL(string arq)
    {
        lista = new List<PontoCalculado>();
        DataSet ds = new DataSet();
        ds.ReadXml(arq);
        tabela = ds.Tables[0];

        foreach (DataRow row in tabela.Rows)
        {
            PontoCalculado pc = new PontoCalculado();

            pc.chave = "P" + row["CodigoPonto"];
            pc.TipoCalculo = row["TipoPonto"].ToString();
            pc.Parametro1 = Convert.ToDouble(row["p1"]);
            pc.Parametro2 = Convert.ToDouble(row["p2"]);
            pc.Parametro3 = Convert.ToDouble(row["p3"]);
            pc.Parametro4 = Convert.ToDouble(row["p4"]);


            lista.Add(pc);
        }
    }

    public void setGraficos(Graficos gr)
    {
        this.gr = gr;
    }
    public PontoCalculado PontosCalculados(string chave)
    {
        // Returns null for an unknown key; with duplicate keys the first row read wins.
        return lista.Where(p => p.chave == chave).FirstOrDefault();
    }

    public Point CalculaPonto(int intQualPonto)
    {
        Point ret = new Point(0, 0);
        Point p1, p2, p3, p4;
        p1 = new Point();
        p2 = new Point();
        p3 = new Point();
        p4 = new Point();
        p1.X = 0;
        p1.Y = 0;
        p2.X = 0;
        p2.Y = 0;
        p3.X = 0;
        p3.Y = 0;
        p4.X = 0;
        p4.Y = 0;

        string chave;
        string TipoCalculo;
        double Parametro1, Parametro2, Parametro3, Parametro4;
        double w = 0, x = 0;

        chave = "P" + intQualPonto.ToString();
        // An unknown point number gives null here, and the next line then throws
        // NullReferenceException.
        PontoCalculado pc = PontosCalculados(chave);
        TipoCalculo = pc.TipoCalculo;
        Parametro1 = pc.Parametro1;
        Parametro2 = pc.Parametro2;
        Parametro3 = pc.Parametro3;
        Parametro4 = pc.Parametro4;
        
        //Linha para Tabela de cálculo dos pontos (Parâmetro 1 e Parâmetro 2 não podem ter conteúdo igual ao número no ponto a ser calculado)
        if (Parametro1 == intQualPonto)
            return new Point(0, 0);
        if (Parametro2 == intQualPonto)
            return new Point(0, 0);
        //Colunas para Tabela de cálculo dos pontos (Parâmetro 3 e Parâmetro 4 não podem ter conteúdo igual ao número no ponto a ser calculado)
        if (TipoCalculo != "X(P1)" && TipoCalculo != "Angulo + x Graus" && TipoCalculo != "Ponto 1/3 - 3/4 - %" && TipoCalculo != "Reta tamanho definido")
        {
            // For the four listed types parameters 3 and 4 are distances rather than point
            // numbers, so they are not checked against the point being calculated.
            if (Parametro3 == intQualPonto)
                return new Point(0, 0);
            if (Parametro4 == intQualPonto)
                return new Point(0, 0);
        }
        //Pontos informados são maiores que zero (só serve para primeiro cálculo, pois os seguintes sempre serão maiores q zero)
        if (Parametro1 != 0)
        {
            // A parameter of 0 means no reference point; a referenced point at (0,0) counts as not
            // yet placed and stops the calculation.
            p1 = gr.getPontoXY(Parametro1);
            if (p1.X == 0 && p1.Y == 0)
                return new Point(0, 0);
        }
        if (Parametro2 != 0)
        {
            p2 = gr.getPontoXY(Parametro2);
            if (p2.X == 0 && p2.Y == 0)
                return new Point(0, 0);
        }
        if (TipoCalculo != "X(P1)" && TipoCalculo != "Angulo + x Graus" && TipoCalculo != "Ponto 1/3 - 3/4 - %" && TipoCalculo != "Reta tamanho definido")
        {
            if (Parametro3 != 0)
            {
                p3 = gr.getPontoXY(Parametro3);
                if (p3.X == 0 && p3.Y == 0)
                    return new Point(0, 0);
            }
            if (Parametro4 != 0)
            {
                p4 = gr.getPontoXY(Parametro4);
                if (p4.X == 0 && p4.Y == 0)
                    return new Point(0, 0);
            }
        }
        else
        {
            // w and x are extra offsets added to parameters 3 and 4; both stay 0 on every path.
            w = 0;
            x = 0;
        }
        switch (TipoCalculo)
        {
            case "X(P1)":
                // X comes from point 1 and Y from point 2, each shifted by its distance parameter
                // times Proporcao.
                ret = XPonto1YPonto2MaisDistancia(p1.X, p2.Y, (Parametro3 + w)*Proporcao(), (Parametro4 + x) * Proporcao());
                break;

            default:
                break;
        }
        return ret;
    }

    Point XPonto1YPonto2MaisDistancia(int XP1, int YP2, double DeslocamentoX, double DeslocamentoY)
    {
        Point ret = new Point();

        // The distance is scaled by 2.7 * 2 / 1.28 = 4.21875, e.g. XP1 100 with DeslocamentoX 10
        // gives 142.1875, which Convert.ToInt32 rounds to 142.
        ret.X = Convert.ToInt32(XP1 + DeslocamentoX / 1.28 * 2.7 * 2);
        ret.Y = Convert.ToInt32(YP2 + DeslocamentoY / 1.28 * 2.7 * 2);

        return ret;
    }

    double Proporcao()
    {
        // Always 1, so distances pass through unscaled.
        return 1;
    }
}
}
