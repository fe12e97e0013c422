/*
 * Builds the lines of a plain-text summary for one booked time flow, for sharing. RenderText reads
 * the customer address and work description from the time_flow. It then asks each repository's
 * ObjectsToPushSync for time positions, articles, sets, charges, and the OSM record with its
 * positions. Each section after the description begins with an empty line, a translated heading
 * and the separator line, in this fixed order. The result is the same list the instance keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calnotor.BO;
using DorveRio.Do;
using DorveRio.BaseObjects;
using DorveRio.BaseObjects.Translation;
using DorveRio.Repositories;
using DorveRio.Common;
using DorveRio.Ui.Utilities.HelpClass;

using static DorveRio.Ui.Pages.BoqPosUnitText;

namespace DorveRio.Ui.Pages
{
    public class TimeFlowTextList
    {
        scheduler_appointment m_Appointment;
        time_flow m_BookedTimeFlow;
        /// <summary>
        /// The output list is created once in the constructor, and each RenderText call appends to
        /// it, so calling twice repeats every section.
        /// </summary>
        List<string> m_ShareTextList;
        /// <summary>
        /// Filled by RenderText from the OSM record and kept on the instance after rendering.
        /// </summary>
        IQueryable<osm_pos> m_OsmPosList;
        /// <summary>
        /// Drawn under every section heading.
        /// </summary>
        const string m_Seperator = "-------------------------------";

        public TimeFlowTextList(time_flow timeFlow, scheduler_appointment appointment = null)
        {
            m_BookedTimeFlow = timeFlow;
            m_Appointment = appointment;
            m_ShareTextList = new List<string>();
        }

        public List<string> RenderText()
        {
            // Address of the incident's customer. Name, street and city each become one line,
            // followed by an empty line.
            var address = m_BookedTimeFlow.c_incident_id.customer_id.address_id;
            m_ShareTextList.Add(TranslationManager.GetTranslation(TranslationType.Adresse));
            m_ShareTextList.Add(m_Seperator);

            m_ShareTextList.Add(address.name);
            m_ShareTextList.Add(address.street);
            m_ShareTextList.Add(address.city);
            m_ShareTextList.Add(string.Empty);

            // The description section has no leading empty line because the address block already
            // ends with one.
            if (!string.IsNullOrEmpty(m_BookedTimeFlow.work_description_rich_text_id))
            {
                m_ShareTextList.Add(TranslationManager.GetTranslation(TranslationType.Arbeitsbeschreibung));
                m_ShareTextList.Add(m_Seperator);

                m_ShareTextList.Add(m_BookedTimeFlow.work_description_rich_text_id);
            }

            // Only the entries returned by ObjectsToPushSync for this time flow are listed, and
            // the section is skipped when there are none.
            var okTimeFlowPos = TimeFlowPosRepository.ObjectsToPushSync(m_BookedTimeFlow);
            //Zeiten hinzufügen
            if (okTimeFlowPos.Any())
            {
                var schedules = $"{TranslationManager.GetTranslation(TranslationType.Arbeitszeiten)}:";
                m_ShareTextList.Add(string.Empty);
                m_ShareTextList.Add(schedules);
                m_ShareTextList.Add(m_Seperator);
                foreach (var pos in okTimeFlowPos)
                {
                    // Each entry takes two lines: the employee name with the time type, then
                    // weekday, date, start - end, and the duration in brackets. A missing start,
                    // end or duration is passed to FormatSeconds as 0.
                    var time_flow_pos = $"{pos.employee_id.address_id.forename} {pos.employee_id.address_id.name} - ({pos.time_type_id.name})\n" +
                                        $"{HelperClass.GetDayOfDate(pos.work_date)}  {pos.work_date.ToDateFormat()}: " +
                                        $"{Utils.FormatSeconds(pos.work_start_time.HasValue ? pos.work_start_time.Value : 0)} - " +
                                        $"{Utils.FormatSeconds(pos.work_end_time.HasValue ? pos.work_end_time.Value : 0)} " +
                                        $"({Utils.FormatSeconds(pos.duration.HasValue ? pos.duration.Value : 0)})";
                    m_ShareTextList.Add(time_flow_pos);
                }
            }

            //Artikel hinzufügen
            if (DeviceConfig.ShowArticlesInTimeFlowReport == ShowArticlesInReportConfigurationType.Enabled)
            {
                // Articles are read and listed only when the device configuration enables them for
                // time flow reports.
                var timeFlowArticle = TimeFlowArticleRepository.ObjectsToPushSync(m_BookedTimeFlow);
                if (timeFlowArticle.Any())
                {
                    var articles = $"{TranslationManager.GetTranslation(TranslationType.Artikel)}:";
                    m_ShareTextList.Add(string.Empty);
                    m_ShareTextList.Add(articles);
                    m_ShareTextList.Add(m_Seperator);
                    foreach (var item in timeFlowArticle)
                    {
                        // An entry linked to an article shows the quantity with 'x', the article's
                        // unit, number and text. A free entry uses its own unit (empty if none)
                        // and its own text.
                        if (item.article_id != null)
                        {
                            var s_calc_immo_pos = $"{item.quantity}x {item.article_id.article_unit_id?.unit_text ?? string.Empty} {item.article_id.number}\n {item.article_id.rich_text_id1 ?? string.Empty}";
                            m_ShareTextList.Add(s_calc_immo_pos);
                        }
                        else
                        {
                            string unitText = string.Empty;
                            if (item.article_unit_id != null)
                            {
                                unitText = item.article_unit_id.unit_text;
                            }
                            var s_calc_immo_pos = $"{item.quantity} {unitText}\n  {item.rich_text_id}";
                            m_ShareTextList.Add(s_calc_immo_pos);
                        }
                    }
                }
            }

            //Einbauten hinzufügen
            var timeFlowSet = TimeFlowSetRepository.ObjectsToPushSync(m_BookedTimeFlow);
            if (timeFlowSet.Any())
            {
                var sets = $"{TranslationManager.GetTranslation(TranslationType.Einbauten)}:";
                m_ShareTextList.Add(string.Empty);
                m_ShareTextList.Add(sets);
                m_ShareTextList.Add(m_Seperator);
                foreach (var item in timeFlowSet)
                {
                    // Sets use the same layout as linked articles: quantity with 'x', unit,
                    // article number, and article text on the next line.
                    var s_calc_immo_pos =  $"{item.quantity}x {item.article_id.article_unit_id?.unit_text ?? string.Empty} {item.article_id.number}\n  {item.article_id.rich_text_id1 ?? string.Empty}";                 
                    m_ShareTextList.Add(s_calc_immo_pos);
                }
            }

            ////Materail hinzufügen

            var timeFlowCharge = TimeFlowChargeRepository.ObjectsToPushSync(m_BookedTimeFlow);
            if (timeFlowCharge.Any())
            {
                var charge = $"{TranslationManager.GetTranslation(TranslationType.Material)}:";
                m_ShareTextList.Add(string.Empty);
                m_ShareTextList.Add(charge);
                m_ShareTextList.Add(m_Seperator);
                foreach (var item in timeFlowCharge)
                {
                    // Materials leave out the 'x'; a null unit or text interpolates as an empty
                    // string.
                    var s_calc_immo_pos = $"{item.quantity} {item.article_id.article_unit_id?.unit_text} {item.article_id.number}\n  {item.article_id.rich_text_id1}";
                    m_ShareTextList.Add(s_calc_immo_pos);
                }
            }

            //OSM Omrs hinzufügen
            var osm = OsmRepository.ObjectsToPushSync(m_BookedTimeFlow);
            // Unlike the other sections, this one depends on the OSM record existing, so its
            // heading is added even when it has no positions.
            if (osm != null)
            {
                var osms = $"{TranslationManager.GetTranslation(TranslationType.ImmoPositionen)}:";
                m_OsmPosList = OsmPosRepository.ObjectsToPushSync(osm);
                m_ShareTextList.Add(string.Empty);
                m_ShareTextList.Add(osms);
                m_ShareTextList.Add(m_Seperator);
                foreach (var item in m_OsmPosList)
                {
                    // Unit and quantity text come from the statically imported BoqPosUnitText
                    // helpers. Each line shows the room name, position number, and quantity with
                    // unit, followed by the position's short text.
                    String s_unit = GetBoqPosArticleUnit(item.boq_pos_id);
                    var s_qty = GetStringPosQuantity(item);
                    var s_calc_immo_pos = $"{item.osm_room_id.name} {item.boq_pos_id.pos_number}  ({s_qty} {s_unit})\n  {item.boq_pos_id.short_rich_text_id}";
                    m_ShareTextList.Add(s_calc_immo_pos);
                }
            }
            // Returns the instance's own list, not a copy.
            return m_ShareTextList;
        }
    }
}
