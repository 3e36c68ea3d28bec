-- Pedestrian profile: profiles "pedestrian" (fastest) and "pedestrian.shortest".
name = "pedestrian"

-- tags factor_and_speed reads
profile_whitelist = { "highway", "access", "foot" }

-- tags kept for the directions
meta_whitelist = { "name" }

-- highway types walked on, at 5 km/h (steps slower)
walkable = {
	footway = true, pedestrian = true, path = true, steps = true, track = true, living_street = true,
	residential = true, service = true, unclassified = true, road = true, cycleway = true,
	tertiary = true, tertiary_link = true, secondary = true, secondary_link = true, primary = true, primary_link = true
}

-- returns speed in km/h (nil: not walkable); walking goes both ways
function factor_and_speed(tags)
	if tags.foot == "no" or tags.access == "no" or tags.access == "private" then return nil end
	if walkable[tags.highway] == nil and tags.foot ~= "yes" then return nil end
	if tags.highway == "steps" then return 2, 0 end
	return 5, 0
end
