/*
 * Reads the configuration file named by the first argument. If it does not compile, it prints each
 * error and exits with 1. Otherwise it prints the compiled configuration as indented JSON and
 * exits with 0.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

using Ntp.Analyzer.Config.Compiler;

namespace Ntp.Analyzer.Config.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            ConfigBuilder builder = new ConfigBuilder(args[0]);
            Configuration configuration = builder.Execute();

            if (configuration == null)
            {
                foreach (string error in builder.Errors)
                    Console.WriteLine(error);
                return 1;
            }

            JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true };
            // Writes enum values such as PageTheme and DateTimeKind by name instead of by number.
            options.Converters.Add(new JsonStringEnumConverter());
            Console.WriteLine(JsonSerializer.Serialize(configuration, options));
            return 0;
        }
    }
}
