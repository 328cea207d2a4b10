/*
 * Probes the running platform through reflection and an external process. HasRuntimeType and
 * ReadRuntimeValue resolve the same type by a looked-up name, and ReadRuntimeValue also calls a
 * static non-public method on it. IsMacOS trusts PlatformID unless it reports Unix; in that case
 * it runs a helper program and compares the program's output.
 */
using System;

internal static class PlatformChecks
{
    public static bool HasRuntimeType()
    {
        return Type.GetType(StringLookup.GetString(-1911951838)) != null;
    }

    public static string ReadRuntimeValue()
    {
        string result = null;
        try
        {
            Type type = Type.GetType(StringLookup.GetString(-1911951838));
            if (type != null)
            {
                System.Reflection.MethodInfo method = type.GetMethod(StringLookup.GetString(-1911951855), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                if (method != null)
                {
                    // The result is kept only if it is a string, so a method returning another
                    // type gives null. Any reflection or invocation failure is swallowed by the
                    // catch below and also leaves null.
                    result = method.Invoke(null, null) as string;
                }
            }
        }
        catch (Exception) { }
        return result;
    }

    public static bool IsMacOS()
    {
        if (System.Environment.OSVersion.Platform == System.PlatformID.MacOSX)
        {
            return true;
        }
        if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
        {
            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process()
                {
                    StartInfo =
                    {
                        FileName = StringLookup.GetString(-1911951862),
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        ErrorDialog = false,
                        RedirectStandardOutput = true,
                    }
                };
                process.Start();
                process.WaitForExit();
                string output = process.StandardOutput.ReadToEnd();
                // The output is trimmed before a case-insensitive comparison, so a trailing
                // newline does not prevent a match. If the process fails to start, the catch below
                // leads to false.
                if (!string.IsNullOrEmpty(output) && string.Equals(output.Trim(), StringLookup.GetString(-1911951370), System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
                return false;
            }
            catch (System.Exception) { }
        }
        return false;
    }
}
