/*
 * Reads and writes whole text files by directory and file name, creating the directory first when
 * it is absent. ReadFile returns the file's text, or an empty string when the file had to be
 * created. SaveFile replaces any existing content with the UTF-8 bytes of the given string.
 */
using System.IO;
using System.Text;

public class DataFile : SingleInstance<DataFile>
{
    public DataFile()
    {
       
    }

    public override void OnInstance()
    {
        base.OnInstance();
    }

    /// <summary>
    /// 读取文件
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public string ReadFile(string filePath, string fileName)
    {
        string infoStr = string.Empty;
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }

        // Path.Combine joins the parts with the platform separator. If fileName is rooted,
        // filePath is dropped.
        if (File.Exists(Path.Combine(filePath, fileName)))
        {
            FileStream fs = new FileStream(Path.Combine(filePath, fileName), FileMode.Open);
            StreamReader read = new StreamReader(fs);
            infoStr = read.ReadToEnd();

            if (fs != null)
                fs.Close();
        }
        else
        {
            // The missing file is created empty, so a later ReadFile finds it and still returns an
            // empty string.
            FileStream fs = new FileStream(Path.Combine(filePath, fileName), FileMode.OpenOrCreate);
            if (fs != null)
                fs.Close();
        }

        return infoStr;
    }

    /// <summary>
    /// 保存文件
    /// </summary>
    /// <param name="value"></param>
    /// <param name="filePath"></param>
    /// <param name="fileName"></param>
    public void SaveFile(string value, string filePath, string fileName)
    {
        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }

        // FileMode.Create truncates an existing file, so a shorter value leaves no old bytes
        // behind.
        FileStream fs = new FileStream(Path.Combine(filePath, fileName), FileMode.Create);
        // GetBytes adds no byte-order mark, and an empty value leaves a zero-length file.
        byte[] encode = Encoding.UTF8.GetBytes(value);
        fs.Write(encode, 0, encode.Length);

        if (fs != null)
            fs.Close();
    }
}
