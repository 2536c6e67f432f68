/*
 * Declares the shared contracts for business-logic classes. IBaseInfo covers records addressed by
 * one string ID. IBaseInfoDetail covers detail records addressed by a main ID, a sub ID and a
 * third key. Every write method in both interfaces returns a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;

namespace WMS6.BLL
{
    public interface IBaseInfo
    {
        DataSet GetAllInfo();
        DataSet GetInfoByQueryEntity(Object obj);
        Object GetInfoByID(string id);
        string Insert(Object obj);
        string Update(Object obj);
        string Delete(List<string> IDS);
    }

    public interface IBaseInfoDetail
    {
        DataSet GetAllDetailInfo();
         DataSet GetDetaiInfolByQueryEntity(Object detailQuery);
         List<Object> GetDetailInfoListByID(string mainID, string subID);
         Object GetDetailInfoByID(string mainID, string subID, string pk3);
         string InsertDetail(Object obj);
         string UpdateDetail(Object obj);
         string DeleteDetail(List<string> mainID,List<string> subId,List<string> pk3);
         string UpdateIsActive(List<string> mainID, List<string> subId, string isActive);

    }
}
