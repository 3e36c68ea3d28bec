-- Bicycle profile: profiles "bicycle" (fastest) and "bicycle.shortest".
name = "bicycle"

-- tags factor_and_speed reads
profile_whitelist = { "highway", "oneway", "oneway:bicycle", "junction", "access", "bicycle" }

-- tags kept for the directions
meta_whitelist = { "name" }

-- km/h by highway type; types not listed are not ridden on unless bicycle=yes
speeds = {
	cycleway = 18, path = 12, track = 12, living_street = 15, residential = 15, service = 15,
	unclassified = 15, road = 15, tertiary = 15, tertiary_link = 15, secondary = 15, secondary_link = 15,
	primary = 15, primary_link = 15
}

-- returns speed in km/h (nil: no way for a bicycle) and direction (0 both ways, 1 along the way, 2 against it)
function factor_and_speed(tags)
	if tags.bicycle == "no" or tags.access == "no" or tags.access == "private" then return nil end
	local speed = speeds[tags.highway]
	if speed == nil and tags.bicycle == "yes" then speed = 10 end
	if speed == nil then return nil end
	local direction = 0
	if tags.oneway == "yes" or tags.oneway == "true" or tags.oneway == "1" or tags.junction == "roundabout" then direction = 1 end
	if tags.oneway == "-1" then direction = 2 end
	if tags["oneway:bicycle"] == "no" then direction = 0 end
	return speed, direction
end
