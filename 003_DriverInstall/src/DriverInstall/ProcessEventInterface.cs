using System;
using System.Collections.Generic;

namespace DriverInstall
{
    internal enum LaunchState
    {
        /// <summary>
        /// Numbering starts at 1, so a default LaunchState of 0 is neither Ready nor Running.
        /// </summary>
        Ready = 1,
        Running = 2
    };

    /// <summary>
    /// Completed's two bool arguments are unnamed; their meaning comes from the raising code.
    /// </summary>
    public interface ICompletionNotifier
    {
        /// <summary>
        /// Событие о завершении работы
        /// </summary>
        event Action<List<InstallError>, Exception, bool, bool> Completed;
    }

    /// <summary>
    /// Интерфейс к классам процессов
    /// </summary>
    public interface IProcessArguments : IRunnable
    {
        /// <summary>
        /// Аргументы, с которыми запущен процесс
        /// </summary>
        string Arguments { get; }
    }
}
