/*
 * A data table loaded from a path or a byte buffer, which can be reloaded, cleared and asked for
 * its record count.
 */
namespace MobileClient
{
    public interface IBaseTable
    {
        bool Load(string strPath);
        bool Load(byte[] buf);

        bool ReLoad();

        /*
         * 清除table中的数据
         */
        bool ClearData();


        /* 
         * 得到记录总条数
         **/
        uint GetRecordsCount();
    }
}
