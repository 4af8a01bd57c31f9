/*
 * Example program: reads a link list and a formula list from the two JSON files named on the
 * command line, prints each link and formula on its own line, then the link list written back.
 */
using System;
using System.IO;
using ELLEDEX.Mind.FormulaLib.Commons;

namespace ELLEDEX.Mind.FormulaLib.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Example.exe LINKS.json FORMULAS.json");
                return 2;
            }

            var linkInfos = Convertor.StringToLinkInfos(File.ReadAllText(args[0]));
            foreach (var link in linkInfos)
            {
                if (link == null)
                {
                    Console.WriteLine("link: (unreadable entry)");
                    continue;
                }

                Console.WriteLine("link: text={0} location={1} length={2} path={3} nodeId={4} uri={5} lost={6}",
                    link.Link, link.LinkRange.Location, link.LinkRange.Length, link.LinkPath, link.LinkNodeId, link.LinkUri, link.Lost);
            }

            foreach (var formula in Convertor.StringToFormulaContentInfos(File.ReadAllText(args[1])))
            {
                Console.WriteLine("formula: index={0} latex={1}", formula.Index, formula.Latex);
            }

            Console.WriteLine("links written back: " + Convertor.LinkInfosToString(linkInfos));
            return 0;
        }
    }
}
