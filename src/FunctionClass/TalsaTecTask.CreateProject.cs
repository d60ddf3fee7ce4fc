/*
 * Builds a new project on disk. It creates a fixed folder tree, copies the default map DXF and
 * ship DXF into the TalsaTec subfolder and writes the name.mprh parameter file. CreateFromFile
 * loads an existing parameter file into a new task instead. Both work on a fresh TalsaTecTask
 * rather than this instance.
 */
using System.Linq;


namespace TelveVik.FunctionClass
{
    public partial class TalsaTecTask
    {
        //create a project directory
        public virtual bool CreateProjectDirectory(string directory)
        {
            // Directory.CreateDirectory also creates missing parents and does nothing for folders
            // that already exist, so running this on an existing project is harmless. Any
            // exception makes the method return false.
            try
            {
                //添加相关的文件信息。
                System.IO.Directory.CreateDirectory(directory + "\\");
                System.IO.Directory.CreateDirectory(directory + "\\数据");
                System.IO.Directory.CreateDirectory(directory + "\\数据\\盲区融合");
                System.IO.Directory.CreateDirectory(directory + "\\数据\\跟踪数据");
                System.IO.Directory.CreateDirectory(directory + "\\地图");
                System.IO.Directory.CreateDirectory(directory + "\\四性检测");
                System.IO.Directory.CreateDirectory(directory + "\\四性检测\\北斗四性检测报告");
                System.IO.Directory.CreateDirectory(directory + "\\四性检测\\北斗四性检测记录");
                System.IO.Directory.CreateDirectory(directory + "\\四性检测\\观测加载基线检测报告");
                System.IO.Directory.CreateDirectory(directory + "\\四性检测\\观测加载基线检测记录");
                System.IO.Directory.CreateDirectory(directory + "\\四性检测\\激光四性检测报告");
                System.IO.Directory.CreateDirectory(directory + "\\四性检测\\激光四性检测记录");
                System.IO.Directory.CreateDirectory(directory + "\\TalsaTec");
            }         
            catch
            {
                return false;
            }
            return true ;
        }
        
        //0 create new project
        public virtual bool CreateNewProject(string directory,string name)
        {
            // The settings changed below belong to this local task, and that task is the one
            // saved. The instance the method is called on is left unchanged.
            TalsaTecTask _task = new TalsaTecTask();
            try
            {
                //生成目录
                _task.CreateProjectDirectory(directory);
                //赋予地图文件
                System.IO.File.Copy(TelveVik.DataSturct.TalsaTecSys.DefaultDamPath, directory + "\\TalsaTec\\" + name + ".dxf", true);
                // The map copy is renamed after the project, so name "A" gives TalsaTec\A.dxf.
                // DamName records that name.
                _task.ProjectCoord.DamName = name;
                //赋予船型文件
                _task.BoatShape.ContourName = System.IO.Path.GetFileNameWithoutExtension(TelveVik.DataSturct.TalsaTecSys.DefaultShipFile);
                // The ship file keeps its own base name, and an existing copy is overwritten.
                System.IO.File.Copy(TelveVik.DataSturct.TalsaTecSys.DefaultShipFile, directory + "\\TalsaTec\\" + _task.BoatShape.ContourName + ".dxf", true);
            }
            catch 
            {
                return false ;
            }
            // This is reached only if both copies succeeded, and the result of SaveParam becomes
            // the method's result.
            return _task.SaveParam(directory + "\\" + name + ".mprh");
        }
        
        //0 create from file
        public virtual TalsaTecTask CreateFromFile(string filePath)
        {
            // Gives null when LoadParam fails, so the caller gets either a loaded task or nothing.
            TalsaTecTask _task = new TalsaTecTask();
            if (_task.LoadParam(filePath))
                return _task;
            else
                return null;
        }
    }
}
