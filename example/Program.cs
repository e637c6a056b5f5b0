// The start: a console program that does the host's part. For a job it builds that job's scene, runs frames,
// feeds input, and prints what the game shows. With no job it lists them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[AttributeUsage(AttributeTargets.Method)]
public class JobAttribute : Attribute
{
	public string name, usage;
	public JobAttribute(string name, string usage) { this.name = name; this.usage = usage; }
}

public static class Program
{
	// Every static method marked [Job] in this program, by name.
	public static Dictionary<string, (JobAttribute job, MethodInfo run)> Jobs()
	{
		return typeof(Program).Assembly.GetTypes()
			.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
			.Select(m => (job: m.GetCustomAttribute<JobAttribute>(), run: m))
			.Where(p => p.job != null)
			.ToDictionary(p => p.job.name);
	}

	public static int Main(string[] args)
	{
		var jobs = Jobs();
		if (args.Length == 0 || !jobs.ContainsKey(args[0]))
		{
			Console.WriteLine("usage: dotnet run --project example -- <job> [args]");
			foreach (var p in jobs.OrderBy(p => p.Key)) Console.WriteLine("  " + p.Value.job.name + " " + p.Value.job.usage);
			return args.Length == 0 ? 0 : 1;
		}
		jobs[args[0]].run.Invoke(null, new object[] { args.Skip(1).ToArray() });
		return 0;
	}
}
