/*
 * A command-line tool over an Item file: args[0] names the SQLite file, args[1] picks a command,
 * and the remaining arguments feed it. It registers itself as the logger first, then disposes the
 * repository once the command ends.
 */
namespace Example
{
    using System;
    using System.Linq;
    using System.Web.Mvc;
    using Core.DAL.Interfaces;
    using Core.Logging;

    public class Program : ILogger
    {
        public static void Main(string[] args)
        {
            // The resolver hands out a new Program for ILogger and null for anything else, so
            // errors logged through the resolver print to the console.
            DependencyResolver.SetResolver(type => type == typeof(ILogger) ? new Program() : null, type => new object[0]);

            using (IRepository<Item> repository = new ItemRepository(args[0]))
            {
                switch (args[1])
                {
                    case "add":
                        // Each argument after the command becomes one new item; its Id stays zero,
                        // so Save inserts it.
                        foreach (var name in args.Skip(2))
                        {
                            repository.Save(new Item { Name = name });
                        }

                        break;
                    case "list":
                        foreach (var item in repository.GetAll())
                        {
                            Print(item);
                        }

                        Console.WriteLine("count: " + repository.Count());
                        break;
                    case "get":
                        // An optional name narrows the lookup: "get 5 Milk" prints none matched
                        // unless item 5 is named Milk.
                        var match = args.Length > 3 ? args[3] : null;
                        Print(match == null
                            ? repository.GetById(long.Parse(args[2]))
                            : repository.GetFilteredById(item => item.Name == match, long.Parse(args[2])));
                        break;
                    case "rename":
                        // Saving with an existing Id updates that record rather than inserting a
                        // new one.
                        repository.Save(new Item { Id = long.Parse(args[2]), Name = args[3] });
                        break;
                    case "delete":
                        repository.Delete(repository.GetById(long.Parse(args[2])));
                        break;
                }
            }
        }

        private static void Print(Item item)
        {
            Console.WriteLine(item == null ? "none matched" : item.Id + " " + item.Name);
        }

        public void Error(Exception exception)
        {
            Console.WriteLine("error: " + exception.Message);
        }
    }
}
