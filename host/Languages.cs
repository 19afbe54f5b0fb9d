using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The language files, one "key = value" text a language, with the keys that the code and the
    /// host's data name.
    /// </summary>
    public static class Languages
    {
        private static readonly string[][] Texts =
        {
            //           key                      EN                                   RU                                      DE                                      FR
            new[] { "GAME_TITLE", "Space Defence", "Космическая оборона", "Weltraumverteidigung", "Défense spatiale" },
            new[] { "CAMPAIGN", "Campaign", "Кампания", "Kampagne", "Campagne" },
            new[] { "SURVIVAL", "Daily survival", "Ежедневное выживание", "Tägliches Überleben", "Survie du jour" },
            new[] { "EXIT", "Exit", "Выход", "Beenden", "Quitter" },
            new[] { "DIFFICULTY", "Difficulty", "Сложность", "Schwierigkeit", "Difficulté" },
            new[] { "BACK", "Back", "Назад", "Zurück", "Retour" },
            new[] { "RATE_US_TEXT", "Do you like the game? Rate it!", "Нравится игра? Оцените её!", "Gefällt dir das Spiel? Bewerte es!", "Le jeu vous plaît ? Notez-le !" },
            new[] { "RATE", "Rate", "Оценить", "Bewerten", "Noter" },
            new[] { "LATER", "Later", "Позже", "Später", "Plus tard" },
            new[] { "PAUSE", "Pause", "Пауза", "Pause", "Pause" },
            new[] { "SPEED", "Speed", "Скорость", "Tempo", "Vitesse" },
            new[] { "RESUME", "Resume", "Продолжить", "Weiter", "Reprendre" },
            new[] { "RESTART", "Restart", "Заново", "Neustart", "Recommencer" },
            new[] { "EXIT_TO_MAP", "Exit to map", "Выйти на карту", "Zur Karte", "Retour à la carte" },
            new[] { "TO_MAP", "To the map", "На карту", "Zur Karte", "Vers la carte" },
            new[] { "APPLY", "Build", "Построить", "Bauen", "Construire" },
            new[] { "CANCEL", "Cancel", "Отмена", "Abbrechen", "Annuler" },
            new[] { "CONFIRM", "Yes", "Да", "Ja", "Oui" },
            new[] { "RECYCLE", "Recycle", "Разобрать", "Recyceln", "Recycler" },
            new[] { "MAP_LOCKED", "locked", "закрыта", "gesperrt", "verrouillée" },
            new[] { "MISSION_SUCCESS", "Mission complete", "Миссия выполнена", "Mission erfüllt", "Mission accomplie" },
            new[] { "MISSION_FAIL", "Mission failed", "Миссия провалена", "Mission gescheitert", "Mission échouée" },
            new[] { "EXIT_GAME_CONF", "Quit the game?", "Выйти из игры?", "Spiel beenden?", "Quitter le jeu ?" },
            new[] { "EXIT_MENU_CONF", "Leave the mission?", "Покинуть миссию?", "Mission verlassen?", "Quitter la mission ?" },
            new[] { "RESTART_CONF", "Restart the mission?", "Начать миссию заново?", "Mission neu starten?", "Recommencer la mission ?" },
            new[] { "UPGRADING", "Upgrade", "Улучшить", "Verbessern", "Améliorer" },
            new[] { "REPAIR_DRONE_BUILDING", "Repair drone", "Ремонтный дрон", "Reparaturdrohne", "Drone de réparation" },
            new[] { "MISSILE_SWAPPING", "EMP missiles", "ЭМИ-ракеты", "EMP-Raketen", "Missiles IEM" },
            new[] { "ENERGY_STATION", "Energy station", "Электростанция", "Energiestation", "Centrale" },
            new[] { "ENERGY_STATION_DESC", "Makes {0}{1} energy every {2}{3} s, holds {4}{5}. Health {6}{7}.", "Даёт {0}{1} энергии за {2}{3} с, вмещает {4}{5}. Прочность {6}{7}.", "Erzeugt {0}{1} Energie alle {2}{3} s, fasst {4}{5}. Leben {6}{7}.", "Produit {0}{1} d'énergie toutes les {2}{3} s, stocke {4}{5}. Vie {6}{7}." },
            new[] { "ENERGY_RELAY", "Relay", "Ретранслятор", "Relais", "Relais" },
            new[] { "ENERGY_RELAY_DESC", "Carries energy. Health {0}{1}.", "Передаёт энергию. Прочность {0}{1}.", "Leitet Energie. Leben {0}{1}.", "Transporte l'énergie. Vie {0}{1}." },
            new[] { "ENERGY_STORE", "Energy store", "Накопитель", "Energiespeicher", "Accumulateur" },
            new[] { "ENERGY_STORE_DESC", "Stores {0}{1} energy every {2}{3} s, up to {4}{5}. Health {6}{7}.", "Копит {0}{1} энергии за {2}{3} с, до {4}{5}. Прочность {6}{7}.", "Speichert {0}{1} Energie alle {2}{3} s, bis {4}{5}. Leben {6}{7}.", "Stocke {0}{1} d'énergie toutes les {2}{3} s, jusqu'à {4}{5}. Vie {6}{7}." },
            new[] { "MINER", "Miner", "Добытчик", "Bergbau", "Foreuse" },
            new[] { "MINER_DESC", "Mines {0}{1} every {2}{3} s for {4}{5} energy. Health {6}{7}.", "Добывает {0}{1} за {2}{3} с за {4}{5} энергии. Прочность {6}{7}.", "Fördert {0}{1} alle {2}{3} s für {4}{5} Energie. Leben {6}{7}.", "Extrait {0}{1} toutes les {2}{3} s pour {4}{5} d'énergie. Vie {6}{7}." },
            new[] { "LASER", "Laser turret", "Лазерная турель", "Laserturm", "Tourelle laser" },
            new[] { "IMPULSE_GUN", "Railgun", "Рельсотрон", "Schienenkanone", "Canon électrique" },
            new[] { "MISSLE_LOUNCHER", "Missile launcher", "Ракетная установка", "Raketenwerfer", "Lance-missiles" },
            new[] { "REPAIR_STATION", "Repair station", "Ремонтная станция", "Reparaturstation", "Station de réparation" },
            new[] { "SHIELD", "Shield", "Щит", "Schild", "Bouclier" },
            new[] { "KAMIKAZE_SHIP_DESC", "Explodes for {0} damage.", "Взрывается, нанося {0} урона.", "Explodiert mit {0} Schaden.", "Explose pour {0} dégâts." },
            new[] { "LASER_SHIP", "Laser ship", "Лазерный корабль", "Laserschiff", "Vaisseau laser" },
            new[] { "SMALL_LASER_SHIP", "Fighter", "Истребитель", "Jäger", "Chasseur" },
            new[] { "KAMIKAZE_SHIP", "Kamikaze", "Камикадзе", "Kamikaze", "Kamikaze" },
            new[] { "MISSILE_SHIP", "Missile ship", "Ракетный корабль", "Raketenschiff", "Vaisseau lance-missiles" },
            new[] { "HEAVY_LASER_SHIP", "Heavy laser ship", "Тяжёлый лазерный корабль", "Schweres Laserschiff", "Vaisseau laser lourd" },
            new[] { "HEAVY_MISSILE_SHIP", "Heavy missile ship", "Тяжёлый ракетный корабль", "Schweres Raketenschiff", "Vaisseau lance-missiles lourd" },
            new[] { "MOTHER_SHIP", "Mothership", "Корабль-матка", "Mutterschiff", "Vaisseau-mère" },
            new[] { "ALLY_LASER_SHIP", "Ally fighter", "Союзный истребитель", "Verbündeter Jäger", "Chasseur allié" },
            new[] { "ALLY_TRANSPORT_SHIP", "Convoy", "Конвой", "Konvoi", "Convoi" },
            new[] { "CARGO_SHIP", "Enemy convoy", "Вражеский конвой", "Feindlicher Konvoi", "Convoi ennemi" },
            new[] { "RETRANSLATOR", "Beacon", "Маяк", "Leuchtfeuer", "Balise" },
            new[] { "RESOURCE_ASTEROID", "Asteroid", "Астероид", "Asteroid", "Astéroïde" },
            new[] { "OBJ_RESOURCE", "Mine minerals", "Добыть минералы", "Minerale fördern", "Extraire des minéraux" },
            new[] { "OBJ_BUILD", "Build structures", "Построить сооружения", "Gebäude bauen", "Construire des bâtiments" },
            new[] { "OBJ_SURVIVE", "Survive", "Выжить", "Überleben", "Survivre" },
            new[] { "OBJ_CONVOY", "Escort the convoy", "Сопроводить конвой", "Konvoi eskortieren", "Escorter le convoi" },
            new[] { "OBJ_DESTROY_CONVOY", "Destroy the convoy", "Уничтожить конвой", "Konvoi zerstören", "Détruire le convoi" },
            new[] { "OBJ_DESTROY", "Destroy the mothership", "Уничтожить корабль-матку", "Mutterschiff zerstören", "Détruire le vaisseau-mère" },
            new[] { "OBJ_PROTECT", "Protect the beacons", "Защитить маяки", "Leuchtfeuer schützen", "Protéger les balises" },
            new[] { "OBJ_CONTROL", "Reach the map centre", "Добраться до центра карты", "Die Kartenmitte erreichen", "Atteindre le centre" },
            new[] { "OBJ_WAVES", "Hold off the waves", "Отбить волны", "Die Wellen abwehren", "Repousser les vagues" },
            new[] { "OBJ_ALL", "Mine and build", "Добыть и построить", "Fördern und bauen", "Extraire et construire" },
            new[] { "TIP_BUILD", "Drag a structure from the build bar.", "Перетащите сооружение с панели.", "Ziehe ein Gebäude aus der Leiste.", "Glissez un bâtiment depuis la barre." },
            new[] { "TIP_ENERGY", "Structures take energy along links.", "Энергия идёт по связям.", "Energie fließt über Verbindungen.", "L'énergie passe par les liens." },
            new[] { "TIP_RESEARCH", "Spend research points between missions.", "Тратьте очки исследований между миссиями.", "Forschungspunkte zwischen Missionen ausgeben.", "Dépensez vos points de recherche entre les missions." },
            new[] { "D_RESTUT_1", "You have research points.", "У вас есть очки исследований.", "Du hast Forschungspunkte.", "Vous avez des points de recherche." },
            new[] { "D_RESTUT_2", "Open the research to spend them.", "Откройте исследования, чтобы их потратить.", "Öffne die Forschung, um sie auszugeben.", "Ouvrez la recherche pour les dépenser." },
            new[] { "D_START_1", "Commander, the sector is ours to hold.", "Командир, этот сектор нужно удержать.", "Kommandant, wir müssen diesen Sektor halten.", "Commandant, ce secteur est à tenir." },
            new[] { "D_START_2", "Build, mine and defend.", "Стройте, добывайте и защищайтесь.", "Baue, fördere und verteidige.", "Construisez, extrayez et défendez." },
            new[] { "D_MINER_1", "The station is up.", "Станция работает.", "Die Station läuft.", "La station fonctionne." },
            new[] { "D_MINER_2", "Now build a miner next to an asteroid.", "Теперь постройте добытчик у астероида.", "Baue jetzt einen Förderer neben einem Asteroiden.", "Construisez une foreuse près d'un astéroïde." },
            new[] { "D_UPGRADE_1", "Structures can be upgraded.", "Сооружения можно улучшать.", "Gebäude lassen sich verbessern.", "Les bâtiments s'améliorent." },
            new[] { "D_UPGRADE_2", "Tap one and choose Upgrade.", "Нажмите на него и выберите улучшение.", "Tippe eines an und wähle Verbessern.", "Touchez-en un et choisissez Améliorer." },
            new[] { "D_ASTEROIDS_1", "Asteroids run dry.", "Астероиды истощаются.", "Asteroiden erschöpfen sich.", "Les astéroïdes s'épuisent." },
            new[] { "D_ASTEROIDS_2", "Look for new ones.", "Ищите новые.", "Suche neue.", "Cherchez-en d'autres." },
            new[] { "D_END_1", "Well done.", "Отлично.", "Gut gemacht.", "Bien joué." },
            new[] { "D_END_2", "Finish the objectives.", "Завершите задачи.", "Erfülle die Ziele.", "Terminez les objectifs." },
            new[] { "D_MAPCENTER_1", "We reached the centre.", "Мы в центре.", "Wir sind in der Mitte.", "Nous sommes au centre." },
            new[] { "D_MAPCENTER_2", "Enemies are coming.", "Враги на подходе.", "Feinde kommen.", "L'ennemi arrive." },
            new[] { "D_RETRANSLATOR_1", "The beacon is ours.", "Маяк наш.", "Das Leuchtfeuer gehört uns.", "La balise est à nous." },
            new[] { "D_RETRANSLATOR_2", "Hold it.", "Удержите его.", "Halte es.", "Tenez-la." },
            new[] { "Survival", "Daily survival", "Ежедневное выживание", "Tägliches Überleben", "Survie du jour" },
            new[] { "Mission_Protect_Ally_Ship", "Protect the ally ship", "Защита союзного корабля", "Schutz des Verbündeten", "Protéger l'allié" },
            new[] { "MissionTest", "Test mission", "Тестовая миссия", "Testmission", "Mission de test" },
            new[] { "MissionTestEnemies", "Test enemies", "Тест врагов", "Feindtest", "Test des ennemis" },
        };

        private static readonly string[] WeaponDescription = { "Damage {0}{1} every {2}{3} s, range {4}{5}, energy {6}{7} a shot. Health {8}{9}.", "Урон {0}{1} каждые {2}{3} с, дальность {4}{5}, энергия {6}{7} за выстрел. Прочность {8}{9}.", "Schaden {0}{1} alle {2}{3} s, Reichweite {4}{5}, Energie {6}{7} pro Schuss. Leben {8}{9}.", "Dégâts {0}{1} toutes les {2}{3} s, portée {4}{5}, énergie {6}{7} par tir. Vie {8}{9}." };
        private static readonly string[] PlainDescription = { "A space object.", "Космический объект.", "Ein Weltraumobjekt.", "Un objet spatial." };
        private static readonly string[] ShipDescription = { "Damage {0} within {1} every {2} s.", "Урон {0} на дистанции {1} каждые {2} с.", "Schaden {0} auf {1} alle {2} s.", "Dégâts {0} à {1} toutes les {2} s." };

        private static readonly LocalizationLanguageKey[] Order = { LocalizationLanguageKey.EN, LocalizationLanguageKey.RU, LocalizationLanguageKey.DE, LocalizationLanguageKey.FR };
        private static readonly string[] MissionWord = { "Mission", "Миссия", "Mission", "Mission" };

        public static LocalisationData[] Files()
        {
            return Order.Select((language, column) =>
            {
                var file = new StringBuilder();
                foreach (var row in Texts) file.Append(row[0]).Append(" = ").Append(row[column + 1]).Append('\n');
                foreach (var mission in Missions.Keys.Where(k => k.StartsWith("Mission_") && char.IsDigit(k[8]))) file.Append(mission).Append(" = ").Append(MissionWord[column]).Append(' ').Append(mission.Replace("Mission_", string.Empty).Replace('_', '.')).Append('\n');
                foreach (var type in new[] { "LASER", "IMPULSE_GUN", "MISSLE_LOUNCHER" }) file.Append(type).Append("_DESC = ").Append(WeaponDescription[column]).Append('\n');
                foreach (var type in new[] { "REPAIR_STATION", "SHIELD", "ALLY_TRANSPORT_SHIP", "CARGO_SHIP", "RETRANSLATOR", "RESOURCE_ASTEROID" }) file.Append(type).Append("_DESC = ").Append(PlainDescription[column]).Append('\n');
                foreach (var type in new[] { "LASER_SHIP", "SMALL_LASER_SHIP", "MISSILE_SHIP", "HEAVY_LASER_SHIP", "HEAVY_MISSILE_SHIP", "MOTHER_SHIP", "ALLY_LASER_SHIP" }) file.Append(type).Append("_DESC = ").Append(ShipDescription[column]).Append('\n');
                return new LocalisationData { language = language, file = new TextAsset(file.ToString()) };
            }).ToArray();
        }
    }
}
