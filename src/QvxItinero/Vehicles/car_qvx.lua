-- Car profile of the offline routing (.qmr packages): profiles "car" (fastest) and "car.shortest".
name = "car"

-- tags factor_and_speed reads
profile_whitelist = { "highway", "oneway", "junction", "maxspeed", "access", "motor_vehicle", "motorcar" }

-- tags kept for the directions
meta_whitelist = { "name" }

-- km/h by highway type; types not listed are not driven on
speeds = {
	motorway = 120, motorway_link = 60,
	trunk = 100, trunk_link = 50,
	primary = 90, primary_link = 50,
	secondary = 70, secondary_link = 50,
	tertiary = 50, tertiary_link = 40,
	unclassified = 40, residential = 30, road = 30,
	living_street = 10, service = 20
}

-- returns speed in km/h (nil: no way for a car) and direction (0 both ways, 1 along the way, 2 against it)
function factor_and_speed(tags)
	local speed = speeds[tags.highway]
	if speed == nil then return nil end
	local access = tags.motorcar or tags.motor_vehicle or tags.access
	if access == "no" or access == "private" then return nil end
	local maxspeed = tonumber(tags.maxspeed)
	if maxspeed ~= nil and maxspeed > 0 and maxspeed < speed then speed = maxspeed end
	local direction = 0
	if tags.oneway == "yes" or tags.oneway == "true" or tags.oneway == "1" or tags.junction == "roundabout" or tags.highway == "motorway" then direction = 1 end
	if tags.oneway == "-1" then direction = 2 end
	if tags.oneway == "no" then direction = 0 end
	return speed, direction
end
