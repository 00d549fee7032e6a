namespace PrineVik.Core.Services
{
    using System.Collections.Generic;

    /// <summary>
    /// Transactionally executing DataAccess commands
    /// </summary>
    public class DataAccessCommand
    {
        /// <summary>
        /// sql语句
        /// </summary>
        public string Command;

        /// <summary>
        /// sql参数
        /// </summary>
        public object[] Parameters;
    }

    /// <summary>
    /// DataAccessCommand列表
    /// </summary>
    public class DataAccessCommands : List<DataAccessCommand>
    {
        /// <summary>
        /// 添加DataAccessCommand
        /// </summary>
        /// <param name="command">sql语句</param>
        /// <param name="prams">sql参数</param>
        public void Add(string command, object[] prams)
        {
            // Passing null for prams makes SaveData run the command without parameters and log its
            // SQL text.
            DataAccessCommand accessCommand = new DataAccessCommand();
            accessCommand.Command = command;
            accessCommand.Parameters = prams;
            // Resolves to the base List.Add, not this overload.
            this.Add(accessCommand);
        }
    }
}
