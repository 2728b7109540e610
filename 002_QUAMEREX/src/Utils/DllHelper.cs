/*
 * Loads extra assemblies into the current application domain, either by a file name resolved
 * against the folder of this assembly or by a full path, and logs the assemblies already loaded.
 * Load first scans loaded assemblies by manifest module name, so a repeated request only logs a
 * warning instead of loading again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using QUAMEREX.SL;

namespace QUAMEREX.Utils
{
    public static class DllHelper
    {
        // 加载 DLL 的函数
        public static void Load(string dllName, ILogSrv logSrv)
        {
            // Any failure, such as a missing file, is logged as an error and not rethrown, so
            // callers cannot tell success from failure.
            try
            {
                // 构建 DLL 的完整路径
                string dllPath = Path.Combine(GetCurrentDllDirectory(), dllName);
                string fullDllPath = Path.GetFullPath(dllPath);

                // 检查程序集是否已经加载
                if (IsAssemblyLoaded(dllName, out var loadedAssembly))
                {
                    // Reached only when a module name matched; the existing assembly's location
                    // and file version are reported, and the file at fullDllPath is not loaded.
                    var fileVersionInfo = FileVersionInfo.GetVersionInfo(loadedAssembly!.Location);
                    var fileVersion = fileVersionInfo.FileVersion;
                    logSrv.WRN($"{dllName} 已被加载: {loadedAssembly!.Location}, 版本: {fileVersionInfo.FileVersion}");
                }

                else
                {

                    // 动态加载指定的 DLL
                    Assembly assembly = Assembly.LoadFrom(fullDllPath);
                }

            }
            catch (Exception ex)
            {
                logSrv.ERR("加载 DLL 失败: " + ex.Message, false);
            }

        }

        // 辅助方法，检查程序集是否已加载
        private static bool IsAssemblyLoaded(string dllName, out Assembly? loadedAssembly)
        {
            var targetDllName = dllName;
            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            foreach (var assembly in loadedAssemblies)
            {
                // Exact, case-sensitive match on the module file name, so dllName needs the same
                // extension and casing: "Foo.dll" matches, but "foo.dll" or "Foo" does not; the
                // first match wins.
                if (assembly.ManifestModule.Name == targetDllName)
                {
                    loadedAssembly = assembly;
                    return true;
                }
            }
            loadedAssembly = null;
            return false;

        }

        public static void PrintAllLoadedAssemblies(ILogSrv logSrv)
        {
            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            try
            {
                foreach (var assembly in loadedAssemblies)
                {

                    FileVersionInfo? fileVersionInfo = null;
                    string fileVersion = string.Empty;
                    // A try for each assembly, so one whose version info cannot be read is logged
                    // and skipped while the rest are still listed.
                    try
                    {
                        fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                        fileVersion = fileVersionInfo.FileVersion!;
                    }
                    catch (Exception ex)
                    {
                        logSrv.ERR("获取文件版本信息失败: " + ex.Message, false);
                        continue;
                    }

                    logSrv.DBG($"Assembly: {assembly.ManifestModule.Name} | 路径: {assembly.Location} | 版本: {fileVersionInfo.FileVersion}");
                }

            }
            catch (Exception ex)
            {
                logSrv.ERR("获取文件版本信息失败: " + ex.Message, false);
            }

        }

        public static void LoadFullPpath(string dllFullPath)
        {
            try
            {
                // Unlike Load, there is no duplicate check and no logging, and any failure is
                // silently discarded.
                Assembly assembly = Assembly.LoadFrom(dllFullPath);
            }
            catch (Exception)
            {

                // 忽略加载失败的 DLL

            }
        }

        // 函数用于获取当前dll所在的目录
        private static string GetCurrentDllDirectory()
        {
            // 获取当前程序集的位置
            string codeBase = Assembly.GetExecutingAssembly().Location;

            // 兼容可能存在 'file://' 前缀的情况
            UriBuilder uri = new UriBuilder(codeBase);
            // UriBuilder gives an escaped Path, so unescaping restores characters such as spaces
            // before the directory is taken.
            string path = Uri.UnescapeDataString(uri.Path);

            // 返回目录部分
            string directoryPath = Path.GetDirectoryName(path)!;
            return directoryPath;
        }



    }
}
