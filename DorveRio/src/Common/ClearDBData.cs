/*
 * Deletes records from the database held by CommonSettings.DbRepository in three ways: whole
 * tables by type name, address rows other than those whose searchkey is "system" or "admin", and
 * many record kinds whose create_date is on or before a given date. Every removal happens inside a
 * write obtained from BeginWrite and committed before it is disposed. ClearWithTransaction opens
 * one write and calls ClearAddress with false, so no second write is opened inside it.
 * ClearDBOldData runs a fixed sequence of sections, each querying one record kind. Child items
 * such as time flow items, order positions and booking positions are deleted through their
 * repositories before their parent.
 */
using System;
using System.Linq;
using DorveRio.Do;
using DorveRio.Repositories;
using Calnotor;
using Calnotor.TableObjects;

namespace DorveRio.Common
{
  public static class ClearDBData
  {
    /// <summary>
    /// Removes every record of the table named by the type's simple Name. It opens no write itself,
    /// so it relies on the caller, as ClearWithTransaction does.
    /// </summary>
    public static void Clear(Type objType)
    {
      CommonSettings.DbRepository.RemoveAll(objType.Name);
    }

    public static void ClearWithTransaction(Type objType)
    {
      using (var trans = CommonSettings.DbRepository.BeginWrite())
      {
        // The address table goes through ClearAddress so that the system and admin rows survive.
        // It passes false because the write opened above is already active.
        if (objType == typeof(address))
        {
          ClearAddress(objType, false);
        }
        else
        {
          Clear(objType);
        }

        trans.Commit();
      }
    }

    /// <summary>
    /// withTransaction chooses whether this method opens and commits its own write, or relies on
    /// one already open. Each record is cast to address in the loops, so objType must be the
    /// address type or the cast throws. The searchkey comparison is exact and case-sensitive.
    /// </summary>
    public static void ClearAddress(Type objType, bool withTransaction = true)
    {
      var adAll = CommonSettings.DbRepository.All(objType);

      if (!withTransaction)
      {
        foreach (address ad in adAll)
        {
          if (ad.searchkey != "system" && ad.searchkey != "admin")
          {
            CommonSettings.DbRepository.Remove((ITableObject)ad);
          }
        }
      }
      else
      {
        using (var trans = CommonSettings.DbRepository.BeginWrite())
        {
          foreach (address ad in adAll)
          {
            if (ad.searchkey != "system" && ad.searchkey != "admin")
            {
              CommonSettings.DbRepository.Remove((ITableObject)ad);
            }
          }

          trans.Commit();
        }
      }
    }

    /// <summary>
    /// The cutoff is inclusive: a record created exactly at date is removed because of the &lt;=
    /// test. The customer, address, address_rel, address_contact, c_incident and c_order sections
    /// keep id 0. The later sections have no id filter. Each section checks Any() first, so no
    /// write is opened when nothing matches.
    /// </summary>
    public static void ClearDBOldData(DateTime date)
    {
      #region lösche alle Kunden die älter als date sind create_date <= date

      IQueryable<customer> customerQuery =
        from cus in RepositoryItem.Customer.All()
        where cus.id != 0 && cus.create_date <= date
        select cus;

      if (customerQuery.Any())
      {
        using (var trans = CommonSettings.DbRepository.BeginWrite())
        {
          foreach (customer customer in customerQuery)
          {
            CommonSettings.DbRepository.Remove(customer);
          }

          trans.Commit();
        }
      }

      #endregion

      #region lösche alle Adressend die älter als date sind create_date <= date

      // Unlike ClearAddress, no searchkey filter applies here. Only the id 0 row is kept.
      IQueryable<address> addressQuery =
        from cus in RepositoryItem.Address.All()
        where cus.id != 0 && cus.create_date <= date
        select cus;

      if (addressQuery.Any())
      {
        using (var trans = CommonSettings.DbRepository.BeginWrite())
        {
          foreach (address ad in addressQuery)
          {
            CommonSettings.DbRepository.Remove(ad);
          }

          trans.Commit();
        }
      }

      #endregion

      #region lösche alle Verknüpfungen von Adressen nach Date

      IQueryable<address_rel> addressRelQuery =
        from cus in RepositoryItem.AddressRel.All()
        where cus.id != 0 && cus.create_date <= date
        select cus;

      if (addressRelQuery.Any())
      {
        using (var trans = CommonSettings.DbRepository.BeginWrite())
        {
          foreach (address_rel ad in addressRelQuery)
          {
            CommonSettings.DbRepository.Remove(ad);
          }

          trans.Commit();
        }
      }

      #endregion

      #region lösche alle AdressContact

      IQueryable<address_contact> addressContactQuery =
        from cus in AddressContactRepository.All()
        where cus.id != 0 && cus.create_date <= date
        select cus;

      if (addressContactQuery.Any())
      {
        using (var trans = CommonSettings.DbRepository.BeginWrite())
        {
          foreach (address_contact ac in addressContactQuery)
          {
            CommonSettings.DbRepository.Remove(ac);
          }

          trans.Commit();
        }
      }

      #endregion

      #region Lösche Incidents

      IQueryable<c_incident> compIncCreate =
        from inc in RepositoryItem.CIncident.All()
        where inc.id != 0 && inc.create_date <= date
        select inc;

      if (compIncCreate.Any())
      {
        // DeleteCIncident opens and commits its own writes, so no write is opened around it.
        foreach (c_incident inc in compIncCreate.ToList())
        {
          RepositoryItem.CIncident.DeleteCIncident(inc, false);
        }
      }

      #endregion

      #region Lösche Shared Orders

      IQueryable<c_order> cOrderCreate =
        from inc in COrderRepository.All()
        where inc.id != 0 && inc.create_date <= date
        select inc;

      if (cOrderCreate.Any())
      {
        using (var trans = CommonSettings.DbRepository.BeginWrite())
        {
          foreach (c_order ord in cOrderCreate)
          {
            CommonSettings.DbRepository.Remove(ord);
          }

          trans.Commit();
        }
      }

      #endregion

      #region lösche alle Zeiterfassungs-Datensätze nach Date

      IQueryable<time_flow> timeFlowQueryDate =
        from osm in TimeFlowRepository.All()
        where osm.create_date <= date
        select osm;

      if (timeFlowQueryDate.Any())
      {
        // For each time flow, its dependent items are deleted through five repositories. The time
        // flow rows themselves are removed afterwards in a single write that enumerates the query
        // again.
        foreach (time_flow tf in timeFlowQueryDate)
        {
          TimeFlowPosRepository.DeleteTimeFlowItems(tf);
          TimeFlowArticleRepository.DeleteTimeFlowItems(tf);
          TimeFlowSetRepository.DeleteTimeFlowItems(tf);
          TimeFlowChargeRepository.DeleteTimeFlowItems(tf);
          OsmRepository.DeleteTimeFlowItems(tf);
        }

        using (var trans = CommonSettings.DbRepository.BeginWrite())
        {
          foreach (time_flow tf in timeFlowQueryDate)
          {
            CommonSettings.DbRepository.Remove(tf);
          }

          trans.Commit();
        }
      }

      #endregion

      #region lösche alle OSM-Datensätze nach Date

      IQueryable<osm> osmEntityQueryDate =
        from osm in OsmRepository.All()
        where osm.create_date <= date
        select osm;

      if (osmEntityQueryDate.Any())
      {
        // DeleteOsmItems does the removal for each osm record. No write is opened here.
        foreach (osm o in osmEntityQueryDate)
        {
          OsmRepository.DeleteOsmItems(o);
        }
      }

      #endregion

      #region lösche Serviceaufträge

      IQueryable<s_order> sOrderQuery =
        from cus in SOrderRepository.All()
        where cus.create_date <= date
        select cus;

      if (sOrderQuery.Any())
      {
        foreach (s_order del in sOrderQuery.ToList())
        {
          // An order's positions are removed before the order, in their own write.
          SOrderPosRepository.DeleteSOrderPosItems(del);
          // Each order gets its own commit, so orders handled before a failure stay deleted.
          using (var trans = CommonSettings.DbRepository.BeginWrite())
          {
            CommonSettings.DbRepository.Remove(del);
            trans.Commit();
          }
        }
      }

      #endregion

      #region Artikel Bookings

      IQueryable<article_booking> articleCreate =
        from inc in RepositoryItem.ArticleBooking.All()
        where inc.create_date <= date
        select inc;

      if (articleCreate.Any())
      {
        foreach (article_booking art in articleCreate.ToList())
        {
          // A booking's positions are removed before the booking, in their own write.
          RepositoryItem.ArticleBookingPos.DeleteStockBookingPos(art);
          // As with service orders, each booking is committed separately after its positions are
          // removed.
          using (var trans = CommonSettings.DbRepository.BeginWrite())
          {
            CommonSettings.DbRepository.Remove(art);
            trans.Commit();
          }
        }
      }

      #endregion
    }
  }
}
