/*
 * Writes timestamped lines to a fixed log file and measures one interval between StartTimer and
 * EndTimer in shared static fields. The writer opens on the first Write, which creates the folder
 * if needed, replaces any earlier log file and writes a date and time header line.
 */
using System.IO;

public static class LogClass
{
    private static StreamWriter logStream;

    private static System.DateTime LogStartTime;
    private static System.DateTime LogEndTime;
    private static System.TimeSpan LogDuration;

    public static void StartTimer()
    {
        LogStartTime = System.DateTime.Now;
    }

    public static void EndTimer()
    {
        LogEndTime = System.DateTime.Now;
        LogDuration = LogEndTime.Subtract(LogStartTime);
    }

    public static string LogDurationStr
    {
        get { return LogDuration.ToString(); }
    }

    public static void Write(string s)
    {
        if (logStream == null)
        {
            if (!Directory.Exists("C:/WorkTimeManagement/"))
                Directory.CreateDirectory("C:/WorkTimeManagement/");
            
            logStream = new StreamWriter("C:/WorkTimeManagement/LoggingText.txt");
            // Each line goes to the file as it is written instead of waiting in the writer's
            // buffer.
            logStream.AutoFlush = true;
            logStream.WriteLine(System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString());
        }
        logStream.WriteLine(System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + ": " + s);
    }
}
